/*
 * Moves any Conveyor-tagged object that enters this trigger 36 units to the right, so moving belt
 * pieces wrap around.
 */
using UnityEngine;

public class conveyor_belt_receiver : MonoBehaviour
{


    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("eefwg");
        if (collision.gameObject.tag == "Conveyor")
        {
            Vector2 pos = collision.transform.position;
            pos.x += 36;
            // Assigning a Vector2 sets the object's z position to 0.
            collision.transform.position = pos;
        }
    }
}
