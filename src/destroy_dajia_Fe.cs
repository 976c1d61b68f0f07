/*
 * Dismantles a dying Fe enemy. Start removes its body, its colliders and its AI so it can no
 * longer move, hurt or act. FixedUpdate then fades all three sprites together and destroys the
 * object.
 */
using UnityEngine;

public class destroy_dajia_Fe : MonoBehaviour
{
    private Vector4 sprite_color;
    public GameObject spr1;
    public GameObject spr2;
    public GameObject spr3;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.GetComponent<Rigidbody2D>());
        Destroy(this.GetComponent<BoxCollider2D>());
        Destroy(spr2.GetComponent<CircleCollider2D>());
        Destroy(spr3.GetComponent<CircleCollider2D>());
        Destroy(this.GetComponent<ai_dajia_Fe>());


        sprite_color = spr1.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        // Alpha falls 0.02 per step, so from full opacity the object is gone after about 50 steps.
        sprite_color[3] = sprite_color[3] - 0.02f;
        spr1.GetComponent<SpriteRenderer>().color = sprite_color;
        spr2.GetComponent<SpriteRenderer>().color = sprite_color;
        spr3.GetComponent<SpriteRenderer>().color = sprite_color;
        if (sprite_color[3] < 0.02f)
        {
            Destroy(this.gameObject);
        }
    }
}
