/*
 * On every physics step that something stays in this trigger, dispatches on its tag and calls Ran
 * on the matching component: wood, ice, the player or gas.
 */
using UnityEngine;

public class stable_fire_trigger : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Wood")
        {



            // For wood, tree_code, plank_code and stable_plank_code are tried in that order, and
            // only the first one found is burned.
            if (col.gameObject.GetComponent<tree_code>() != null)
            {
                col.gameObject.GetComponent<tree_code>().Ran();
            }
            else if (col.gameObject.GetComponent<plank_code>() != null)
            {
                col.gameObject.GetComponent<plank_code>().Ran();
            }
            else if (col.gameObject.GetComponent<stable_plank_code>() != null)
            {
                col.gameObject.GetComponent<stable_plank_code>().Ran();
            }



            // The parent fire grows for any Wood-tagged object, even one with none of the three
            // components; the parent must carry stable_fire_box_code.
            transform.parent.gameObject.GetComponent<stable_fire_box_code>().ran_up();
        }
        else if (col.gameObject.tag == "Ice")
        {
            if (col.gameObject.GetComponent<ice_code>() != null)
            {
                col.gameObject.GetComponent<ice_code>().Ran();
            }
        }
        else if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<player>() != null)
            {
                col.gameObject.GetComponent<player>().Ran();
            }
        }
        else if (col.gameObject.tag == "Gas")
        {
            if (col.gameObject.GetComponent<gas_code>() != null)
            {
                col.gameObject.GetComponent<gas_code>().Ran();

            }
        }

    }
}
