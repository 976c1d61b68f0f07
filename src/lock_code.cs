/*
 * Fades the sprite's alpha by 0.0025 each fixed step and destroys the object once it reaches zero;
 * starting from alpha 1 that takes 400 steps.
 */
using UnityEngine;

public class lock_code : MonoBehaviour
{
    private Vector4 sprite_color;

    private bool ran_flag;
    // Start is called before the first frame update
    void Start()
    {
        sprite_color = this.gameObject.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        // Component 3 of the colour vector is alpha.
        sprite_color[3] -= 0.0025f;
        this.gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
        if (sprite_color[3] <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
