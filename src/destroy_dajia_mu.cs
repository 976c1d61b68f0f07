/*
 * Removes a dying mu enemy's body, collider and AI, then fades the sprite on this object by 0.02
 * alpha per step. It destroys the object once alpha drops below 0.02, about 50 steps from full.
 */
using UnityEngine;

public class destroy_dajia_mu : MonoBehaviour
{
    private Vector4 sprite_color;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.GetComponent<Rigidbody2D>());
        Destroy(this.GetComponent<CircleCollider2D>());
        Destroy(this.GetComponent<ai_dajia_mu>());
        sprite_color = this.gameObject.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        sprite_color[3] = sprite_color[3] - 0.02f;
        this.gameObject.GetComponent<SpriteRenderer>().color = sprite_color;
        if (sprite_color[3] < 0.02f)
        {
            Destroy(this.gameObject);
        }
    }
}
