/*
 * While colliders stay in this trigger, calls Ran() every physics step on a matching component.
 * For a Wood object that is its tree_code, plank_code or stable_plank_code, checked in that order
 * with only the first found used. For an Ice object it is ice_code, and for a Player it is player.
 */
using UnityEngine;

public class basic_fire_trigger:MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Wood")
        {
            if (col.gameObject.GetComponent<tree_code>() != null)
            {
                col.gameObject.GetComponent<tree_code>().Ran();
            } else if (col.gameObject.GetComponent<plank_code>() != null)
            {
                col.gameObject.GetComponent<plank_code>().Ran();
            } else if (col.gameObject.GetComponent<stable_plank_code>() != null)
            {
                col.gameObject.GetComponent<stable_plank_code>().Ran();
            }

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
    }
}
