/*
 * Scrolls its object left by 0.02 units every physics tick.
 */
using UnityEngine;

public class conveyor_belt_moving : MonoBehaviour
{

    void Start()
    {
    }

    void FixedUpdate()
    {
        Vector2 pos = this.transform.position;
        pos.x -= 0.02f;
        // Assigning a Vector2 sets the z position to 0.
        this.transform.position = pos;
    }
}
