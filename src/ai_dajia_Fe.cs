/*
 * Drives a spinning enemy whose two rotating parts, spr2 and spr3, turn every physics step. After
 * a random wait it spins faster, charges sideways, then slows and picks a new direction.
 * FixedUpdate counts steps and starts action, and Invoke chains action into action2 and then
 * action3; all three share speed and left_sign. ice freezes the enemy by swapping its sprites,
 * removing its contact-damage colliders and disabling this component.
 */
using UnityEngine;

public class ai_dajia_Fe : MonoBehaviour
{
    private int counter;
    private int deadline = 500;
    private int left_sign = 1;
    private float speed = 1;
    private Rigidbody2D rb2d;
    public GameObject spr1;
    public GameObject spr2;
    public GameObject spr3;
    public Sprite ice1;
    public Sprite ice2;

    public void ice()
    {
        spr1.GetComponent<SpriteRenderer>().sprite = ice1;
        spr2.GetComponent<SpriteRenderer>().sprite = ice2;
        spr3.GetComponent<SpriteRenderer>().sprite = ice2;
        // Removing attack_collider means the frozen parts no longer hurt the player on contact.
        Destroy(spr2.GetComponent<attack_collider>());
        Destroy(spr3.GetComponent<attack_collider>());
        this.GetComponent<ai_dajia_Fe>().enabled = false;
        // A charge already under way is called off too.
        CancelInvoke();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so the wait is 200 to 499
        // steps.
        deadline = Random.Range(200, 500);
        rb2d = this.GetComponent<Rigidbody2D>();
        if(Random.value> 0.5f)
        {
            left_sign = 1;
        }
        else
        {
            left_sign = -1;
        }
    }

    void FixedUpdate()
    {
        // left_sign sets spin direction and the charge direction is its opposite, see action2.
        spr2.transform.Rotate(new Vector3(0, 0, left_sign* speed),Space.Self);
        spr3.transform.Rotate(new Vector3(0, 0, left_sign * speed), Space.Self);
        counter++;
        if (counter > deadline)
        {
            deadline = Random.Range(200, 500);
            counter = 0;
            action();
        }
    }

    private void action()
    {
        speed = 4;
        this.Invoke("action2", 1.5f);
    }

    private void action2()
    {
        // With left_sign 1 the push is -3000 on x, a shove to the left, and action3 runs one
        // second later.
        rb2d.AddForce(new Vector3(-left_sign * 3000, 00, 0));
        this.Invoke("action3", 1f);
    }

    private void action3()
    {
        speed = 1;
        if (Random.value > 0.5f)
        {
            left_sign = 1;
        }
        else
        {
            left_sign = -1;
        }
    }
}
