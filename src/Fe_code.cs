/*
 * Lowers the sprite's alpha by 0.0012 each fixed step, starting from the colour read at Start. It
 * destroys the object once alpha drops below 0.02.
 */
using UnityEngine;

public class Fe_code : MonoBehaviour
{
    private Vector4 sprite_color;
    // Start is called before the first frame update
    void Start()
    {
        this.sprite_color = gameObject.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        this.sprite_color[3] -= 0.0012f;
        gameObject.GetComponent<SpriteRenderer>().color = this.sprite_color;
        if (this.sprite_color[3] < 0.02f)
        {
            Destroy(gameObject);
        }
    }
}
