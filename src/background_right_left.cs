/*
 * Scrolls a background tile sideways by 0.04 times speed each fixed step. Once the tile passes
 * bound_x, it jumps back by background_num tile widths, so that many tiles can cycle in a loop.
 */
using UnityEngine;

public class background_right_left:MonoBehaviour
{
    public int background_num = 2;
    public float speed = 1.0f;
    public bool right_flag = false;
    public float bound_x;
    private float width_x;

    // Start is called before the first frame update
    void Start()
    {
        width_x = gameObject.GetComponent<Renderer>().bounds.size.x;
        // Moving the bound out by half the width makes the tile wrap when its trailing edge, not
        // its centre, crosses the configured bound_x.
        if (this.right_flag)
        {
            this.bound_x += width_x / 2;
        } else
        {
            this.bound_x -= width_x / 2;
        }
        // The jump uses a width 0.08 shorter than the tile, so with 2 tiles of width 10 a wrap
        // moves the tile by 19.84.
        this.width_x -= 0.08f;
    }

    void FixedUpdate()
    {
        if (right_flag)
        {
            Vector2 pos = transform.position;

            pos.x += 0.04f * this.speed;

            if (pos.x > bound_x)
            {
                pos.x -= this.width_x * this.background_num;
            }
            transform.position = pos;
        } else
        {
            Vector2 pos = transform.position;
            pos.x -= 0.04f * this.speed;
            if (pos.x < bound_x)
            {
                pos.x += this.width_x * this.background_num;
            }
            transform.position = pos;
        }
    }
}
