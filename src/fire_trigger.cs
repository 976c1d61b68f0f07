/*
 * While a collider stays in this trigger, which is checked every physics step, it applies the
 * fire's effects. Wood catches fire, Ice melts and puts out the fire, Water puts out the fire, and
 * the player gets Ran. Gas is handled separately. It requires a parent carrying fire_box_code.
 */
using UnityEngine;

public class fire_trigger : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Wood")
        {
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
        }
        else if (col.gameObject.tag == "Ice")
        {
            if (col.gameObject.GetComponent<ice_code>() != null)
            {
                col.gameObject.GetComponent<ice_code>().Ran();
                // Only ice that carries ice_code puts out the parent fire; Water puts it out
                // unconditionally.
                transform.parent.gameObject.GetComponent<fire_box_code>().my_disable();
            }
        }
        else if (col.gameObject.tag == "Water")
        {
            transform.parent.gameObject.GetComponent<fire_box_code>().my_disable();
        }
        else if (col.gameObject.tag == "Player")
        {
            if(col.gameObject.GetComponent<player>() != null)
                col.gameObject.GetComponent<player>().Ran();
        }

        // This is a separate if, not part of the else chain above. It skips the collider when that
        // collider's object is this trigger's own parent.
        if (col.gameObject.tag == "Gas")
        {
            if (col.gameObject != transform.parent.gameObject)
            {
                if (col.gameObject.GetComponent<gas_code>() != null)
                {
                    col.gameObject.GetComponent<gas_code>().Ran();
                    if(col.gameObject.GetComponent<gas_code>().gasName == "O2")
                    {
                        // This call repeats on every step while overlapping; O2_enable keeps only
                        // one list entry per cloud.
                        transform.parent.gameObject.GetComponent<fire_box_code>().O2_enable(col.gameObject);
                    }
                }
            }
        }
    }

}
