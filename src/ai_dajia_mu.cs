using UnityEngine;

public class ai_dajia_mu : MonoBehaviour
{
    private int counter;
    private int deadline = 500;
    private Rigidbody2D rb2d;
    public GameObject m_ps;
    public GameObject zhiliao_obj;
    private ParticleSystem ps;
    private zhiliao_trigger zt;
    public Sprite ice1;

    /// <summary>
    /// Freezing swaps the sprite and disables this AI, so it stops jumping and healing, including a
    /// heal already under way.
    /// </summary>
    public void ice()
    {
        this.GetComponent<SpriteRenderer>().sprite = ice1;
        this.GetComponent<ai_dajia_mu>().enabled = false;
        CancelInvoke();
    }

    // Start is called before the first frame update
    void Start()
    {
        // The first heal may come at once (range from 0), later ones after 200 to 499 steps.
        deadline = Random.Range(0, 700);
        rb2d = this.GetComponent<Rigidbody2D>();
        ps = m_ps.GetComponent<ParticleSystem>();
        zt = zhiliao_obj.GetComponent<zhiliao_trigger>();
    }

    void FixedUpdate()
    {
        counter++;
        if (counter > deadline)
        {
            deadline = Random.Range(200, 500);
            counter = 0;
            action();
        }

        // Jumps every 200 steps, always upward with a random sideways push.
        if (counter % 200 == 67)
        {
            if (Random.value > 0.5f)
            {
                rb2d.AddForce(new Vector2(200, 500));
            }
            else
            {
                rb2d.AddForce(new Vector2(-200, 500));
            }
        }
    }

    private void action()
    {
        ps.Play();
        // Heal is applied 1 s after the particles start, matching the effect.
        this.Invoke("actiontrigger", 1f);
    }
    private void actiontrigger()
    {
        // Heals itself 300, then zhiliao_trigger runs its own work.
        this.GetComponent<xuetiao_controler>().jiaxue(300);
        zt.work();
    }
}
