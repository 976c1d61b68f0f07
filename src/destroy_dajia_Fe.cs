using UnityEngine;

public class destroy_dajia_Fe : MonoBehaviour
{
    private Vector4 temp;
    public GameObject spr1;
    public GameObject spr2;
    public GameObject spr3;
    // Start is called before the first frame update
    void Start()
    {
        // Removing body, colliders and AI first keeps the fading enemy from moving, hitting or
        // acting.
        Destroy(this.GetComponent<Rigidbody2D>());
        Destroy(this.GetComponent<BoxCollider2D>());
        Destroy(spr2.GetComponent<CircleCollider2D>());
        Destroy(spr3.GetComponent<CircleCollider2D>());
        Destroy(this.GetComponent<ai_dajia_Fe>());


        temp = spr1.GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        // Alpha drops 0.02 per step, so from 1 the object is removed after about 50 steps.
        temp[3] = temp[3] - 0.02f;
        spr1.GetComponent<SpriteRenderer>().color = temp;
        spr2.GetComponent<SpriteRenderer>().color = temp;
        spr3.GetComponent<SpriteRenderer>().color = temp;
        if (temp[3] < 0.02f)
        {
            Destroy(this.gameObject);
        }
    }
}
