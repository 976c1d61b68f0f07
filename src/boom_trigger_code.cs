/*
 * Applies an explosion to each object in this 2D trigger area, but only once per object for the
 * life of this component. Each new overlapping object gets a reaction picked by its tag, then a
 * push straight away from the trigger's centre.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class boom_trigger_code : MonoBehaviour
{
    /// <summary>
    /// OnTriggerStay2D repeats every physics step while an object overlaps, so this list keeps the
    /// explosion to one hit per object. Nothing here ever empties it.
    /// </summary>
    List<GameObject> handled_objects = new List<GameObject>();

    private void OnTriggerStay2D(Collider2D col)
    {
        if (handled_objects.Contains(col.gameObject))
        {
            return;
        }
        handled_objects.Add(col.gameObject);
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
            }
        }
        else if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.GetComponent<player>() != null)
            {
                col.gameObject.GetComponent<player>().Ran();
            }
        }
        else if (col.gameObject.tag == "Boli")
        {
            if (col.gameObject.GetComponent<boli_code>() != null)
            {
                col.gameObject.GetComponent<boli_code>().Boom(transform.position);
            }
        }
        // This is a plain if, not an else-if, but an object carries a single tag, so only Gas
        // objects reach this branch.
        if (col.gameObject.tag == "Gas")
        {
            if (col.gameObject.GetComponent<gas_code>() != null)
            {
                col.gameObject.GetComponent<gas_code>().Ran();
            }
        }
        Rigidbody2D rg = col.gameObject.GetComponent<Rigidbody2D>();
        if (rg != null)
        {
            // The force is the unit direction from the trigger to the object, times 1000, so it
            // has the same strength at any distance. An object sitting exactly at the centre gets
            // a zero vector.
            rg.AddForce((col.gameObject.transform.position - transform.position).normalized * 1000);
        }
    }
}
