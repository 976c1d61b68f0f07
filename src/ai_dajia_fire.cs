/*
 * Controls a fire enemy that drifts in random diagonal hops and, at random intervals, aims a red
 * line at the player, fades it, then spawns a fire attack where the line ended. FixedUpdate starts
 * the attack through action and fades the line's red channel. Update then moves through
 * jieduan_num stages: 0 aims the line, 1 hides it and schedules the next stage, 2 waits, and 3
 * spawns the attack. jieduan_num_to3 moves stage 2 to 3 after one second. The spawned attack gets
 * this enemy's kanji_press_anime25, so its hits damage the player.
 */
using UnityEngine;

public class ai_dajia_fire : MonoBehaviour
{
    private int counter;
    private int deadline = 500;
    private Rigidbody2D rb2d;
    public GameObject line;
    private GameObject player;
    private ParticleSystem ps;
    private LineRenderer lr;
    private Color line_color;
    private bool attack_flag = false;
    private int jieduan_num = 0;
    // Start is called before the first frame update
    void Start()
    {
        // The first attack comes after 500 to 999 steps, because the int upper bound is excluded.
        deadline = Random.Range(500, 1000);
        rb2d = this.GetComponent<Rigidbody2D>();
        player = this.GetComponent<xuetiao_controler>().player;
        lr = line.GetComponent<LineRenderer>();
    }

    void FixedUpdate()
    {
        counter++;
        if (counter > deadline)
        {
            deadline = Random.Range(500, 1000);
            counter = 0;
            action();
        }

        // Once every 60 steps (counter 27, 87, …) one of four diagonal impulses is chosen by two
        // coin flips.
        if(counter % 60 == 27)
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

        if(attack_flag == true && jieduan_num == 0)
        {
            // Red drops 0.01 per step from 1, so it reaches 0.3 and moves to stage 1 after about
            // 70 steps.
            line_color[0] -= 0.01f;
            if (line_color[0] <= 0.3f)
            {
                jieduan_num = 1;
            }
        }
    }

    void Update()
    {
        if(attack_flag == true)
        {
            if (jieduan_num == 0)
            {
                Vector3 line_start = this.transform.position + new Vector3(0, -2, 0);
                lr.SetPosition(0, line_start);
                // The ray runs from two units below the enemy toward the player and stops at the
                // first collider it hits, so anything in between shortens the line.
                RaycastHit2D hit = Physics2D.Raycast(line_start, player.transform.position - line_start);
                lr.SetPosition(1, hit.point);
                lr.startColor = line_color;
                lr.endColor = line_color;
            }
            else if(jieduan_num == 1)
            {
                lr.enabled = false;
                this.Invoke("jieduan_num_to3", 1f);
                // Stage 2 has no branch in Update, so the one-second Invoke is scheduled only
                // once.
                jieduan_num = 2;
            }
            else if(jieduan_num == 3)
            {
                GameObject attack =  (GameObject)Instantiate(Resources.Load("Prefabs/dajia_fire_for_attack"));
                // The attack lands at the line's last end point, which stopped updating when the
                // line was hidden.
                attack.transform.position = lr.GetPosition(1);
                attack.GetComponentInChildren<custom_attack_trigger>().kpa = this.GetComponent<xuetiao_controler>().kanji_press_control.GetComponent<kanji_press_anime25>();
                attack_flag = false;
            }
        }
    }

    private void action()
    {
        lr.enabled = true;
        line_color = new Color(1, 0, 0);
        attack_flag = true;
        jieduan_num = 0;
    }
    private void jieduan_num_to3()
    {
        jieduan_num = 3;
    }
}
