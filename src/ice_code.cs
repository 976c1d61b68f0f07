/*
 * Fades an ice sprite's alpha by 0.005 per fixed step and destroys the ice below 0.02. At full
 * alpha, that takes about 196 steps. After Ran, the colour also drains.
 */
using UnityEngine;

public class ice_code : MonoBehaviour
{
    Vector4 sprite_color;
    // Start is called before the first frame update
    void Start()
    {
        sprite_color = gameObject.GetComponent<SpriteRenderer>().color;
    }

    bool ran_flag = false;
    void FixedUpdate()
    {
        sprite_color[3] -= 0.005f;
        if(ran_flag)
        {
            // Green falls 0.03 per step; from 1 it reaches 0 in about 34 steps. After that, red
            // falls as well, and alpha drops by a further 0.03 per step, so the ice disappears
            // sooner.
            sprite_color[1] -= 0.03f;
            if(sprite_color[1] <= 0)
            {
                sprite_color[0] -= 0.03f;
                sprite_color[3] -= 0.03f;
            }
        }
        gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
        if (sprite_color[3] < 0.02f)
        {
            Destroy(gameObject);
        }
    }

    public void Ran()
    {
        ran_flag = true;
    }
}
