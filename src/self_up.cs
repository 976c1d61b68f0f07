/*
 * Pulls a rigidbody back toward its rest position on one axis with a force proportional to the
 * offset. Offsets within 0.001 are ignored.
 */
using UnityEngine;

public class self_up : MonoBehaviour
{
    public bool in_y_flag = true;
    public int force = 20;
    public bool custom_set_ini = false;
    public float ini_position;
    private Rigidbody2D rd2d;
    // Start is called before the first frame update
    void Start()
    {
        rd2d = this.gameObject.GetComponent<Rigidbody2D>();
        // With custom_set_ini the inspector value of ini_position is kept; otherwise the start
        // position becomes the rest point.
        if (!custom_set_ini)
        {
            if (in_y_flag)
            {
                ini_position = this.transform.position.y;
            }
            else
            {
                ini_position = this.transform.position.x;
            }
        }
        
    }

    void FixedUpdate()
    {
        if (in_y_flag)
        {
            float offset_y = ini_position - this.transform.position.y;
            if(offset_y > 0.001 || offset_y < -0.001)
            {
                // With force 20 and the object 0.5 below rest, offset_y is 0.5 and the push is 10
                // upward.
                rd2d.AddForce(new Vector2(0,force*offset_y));
            }
        }
        else
        {
            float offset_x = ini_position - this.transform.position.x;
            if (offset_x > 0.001 || offset_x < -0.001)
            {
                rd2d.AddForce(new Vector2(force * offset_x, 0));
            }
        }
    }
}
