/*
 * Applies a fire ray's burning to whatever stays inside its trigger. It picks the target by tag
 * and calls Ran on the matching component every physics step of overlap. Water and any other tag
 * are left alone.
 */
using UnityEngine;

public class ray_fire_trigger : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Wood")
        {
            // Only the first component found, in the order tree_code, plank_code,
            // stable_plank_code, is burned.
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
        else if(col.gameObject.tag == "Ice")
        {
            if (col.gameObject.GetComponent<ice_code>() != null)
            {
                col.gameObject.GetComponent<ice_code>().Ran();
            }
        }
        else if(col.gameObject.tag == "Water")
        {
        }
        else if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<player>() != null)
            {
                col.gameObject.GetComponent<player>().Ran();
                // startRayRan repeats every step the player stays inside, and OnTriggerExit2D
                // pairs it with stopRayRan.
                col.gameObject.GetComponent<player>().startRayRan();
            }
        }
        else if(col.gameObject.tag == "Gas")
        {
            if (col.gameObject.GetComponent<gas_code>() != null)
            {
                col.gameObject.GetComponent<gas_code>().Ran();
            }
        }
    }
    /// <summary>
    /// Only the player needs an exit call; other targets simply stop receiving Ran.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<player>() != null)
            {
                col.gameObject.GetComponent<player>().stopRayRan();
            }
        }
    }
}
