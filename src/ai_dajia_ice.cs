/*
 * Moves an ice enemy in random diagonal hops while its sprite turns one degree per physics step.
 * At random intervals it plays its particle system.
 */
using UnityEngine;

public class ai_dajia_ice : MonoBehaviour
{
    private int counter;
    private int deadline = 500;
    private Rigidbody2D rb2d;
    public GameObject m_ps;
    public GameObject spr;
    private ParticleSystem ps;
    // Start is called before the first frame update
    void Start()
    {
        // Waits run from 200 to 499 steps and are drawn again after each burst.
        deadline = Random.Range(200, 500);
        rb2d = this.GetComponent<Rigidbody2D>();
        ps = m_ps.GetComponent<ParticleSystem>();
    }

    void FixedUpdate()
    {

        spr.transform.Rotate(new Vector3(0, 0, 1), Space.Self);
        counter++;
        if (counter > deadline)
        {
            deadline = Random.Range(200, 500);
            counter = 0;
            action();
        }

        // Every 60 steps, two coin flips pick one of four diagonal impulses of 100 on each axis.
        if (counter % 60 == 27)
        {
            if (Random.value > 0.5f)
            {
                if (Random.value > 0.5f)
                {
                    rb2d.AddForce(new Vector2(100, 100));
                }
                else
                {
                    rb2d.AddForce(new Vector2(100, -100));
                }
            }
            else
            {
                if (Random.value > 0.5f)
                {
                    rb2d.AddForce(new Vector2(-100, 100));
                }
                else
                {
                    rb2d.AddForce(new Vector2(-100, -100));
                }
            }
        }
    }

    private void action()
    {
        ps.Play();
    }
}
