/*
 * Moves a 2D physics body from horizontal input and a Space-key jump, and tracks two hazard states
 * that darken, fade and finally restart the scene. Other scripts steer it through the public
 * methods: red_trigger moves red_zone_count up and down, startRayRan/stopRayRan set a flag, and
 * pull/push/pull_up add forces. Start reads chapter and session digits from the scene name,
 * compares them with sence_control's recorded progress and picks a spawn point from
 * sence_control's dictionaries. FixedUpdate needs Start to have run first, since Start fetches the
 * Rigidbody2D and caches the base colour that every colour step edits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using kanji;

public class player : MonoBehaviour
{
    private Rigidbody2D m_Rigidbody2D;
    private float moveSpeed = 6f;
    private float jumpForce = 500f;
    public GameObject wings;

    public Sprite original_sprite;
    public Sprite zuan_sprite;

    private bool canJump;

    private bool RayRan_flag;

    private int red_zone_count = 0;

    private bool zuan_flag = false;

    private Vector4 sprite_color;

    private string scn;
    private int now_chapter;
    private int now_session;
    private bool newest_chapter_session_flag;
    public void pull_position(Vector3 position, int power)
    {
        // Adds a force of size power along the unit direction toward position; for a target 3
        // units to the right and power 10 the force is (10, 0). push_position uses the same vector
        // negated.
        m_Rigidbody2D.AddForce((position - transform.position) / (position - transform.position).magnitude * power);
    }
    public void push_position(Vector3 position, int power)
    {
        m_Rigidbody2D.AddForce(-(position - transform.position) / (position - transform.position).magnitude * power);
    }

    public void pull_up(int power)
    {

        m_Rigidbody2D.AddForce(new Vector2(0f, power));
    }

    public void set_jumpForce(float force)
    {
        jumpForce = force;
    }

    public void reset_jumpForce()
    {
        jumpForce = 500f;
    }

    public void jump()
    {
        // canJump is set by any collision in OnCollisionEnter2D and cleared by a jump, so the
        // player gets one jump per contact.
        if (!canJump)
        {
            return;
        }
        m_Rigidbody2D.AddForce(new Vector2(0f, jumpForce));

        canJump = false;
    }

    public void Ran()
    {
        // Ran is only forwarded to the wings while they are active in the hierarchy; otherwise the
        // call does nothing.
        if (wings.activeInHierarchy == true)
        {
            wings.GetComponent<wings_code>().Ran();

        }
    }

    /* ran function*/
    public void startRayRan()
    {
        RayRan_flag = true;
    }

    public void stopRayRan()
    {
        RayRan_flag = false;
    }

    public void startRed()
    {
        // A counter rather than a bool lets zones overlap: entering two red zones and leaving one
        // still leaves the count at 1.
        red_zone_count++;
    }

    public void stopRed()
    {
        red_zone_count--;
    }
    // zuan
    public void startZuan()
    {
        GetComponent<SpriteRenderer>().sprite = zuan_sprite;
        start_zuan.Play();
        // play_ing_zuan checks zuan_flag when it fires, so if stopZuan runs within 0.7 s the
        // ongoing sound is not started.
        Invoke("play_ing_zuan", 0.7f);
        zuan_flag = true;
    }
    private void play_ing_zuan()
    {

        if (zuan_flag)
        {
            ing_zuan.Play();
        }
    }
    public void stopZuan()
    {
        GetComponent<SpriteRenderer>().sprite = original_sprite;
        end_zuan.Play();
        ing_zuan.Stop();
        zuan_flag = false;
    }

    public bool getZuan()
    {
        return zuan_flag;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        canJump = true;
    }

    AudioSource start_zuan;
    AudioSource ing_zuan;
    AudioSource end_zuan;
    private void Start()
    {
        // Needs at least three AudioSource components, taken in component order as start, ongoing
        // and end sounds.
        start_zuan = GetComponents<AudioSource>()[0];
        ing_zuan = GetComponents<AudioSource>()[1];
        end_zuan = GetComponents<AudioSource>()[2];

        scn = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        // Character 0 of the scene name is read as the chapter digit and character 2 as the
        // session digit; int.Parse throws if either is not a digit.
        now_chapter = int.Parse(scn[0].ToString());
        now_session = int.Parse(scn[2].ToString());


        // Packs chapter and session into chapter*10+session, which holds for single digits: newest
        // 2,1 gives 21, scene 1,4 gives 14, 21 > 14 so this is an old session. Equal values count
        // as newest.
        if (sence_control.newest_chapter * 10 + sence_control.newest_session > now_chapter * 10 + now_session)
        {
            newest_chapter_session_flag = false;
        }
        else
        {
            newest_chapter_session_flag = true;
        }


        m_Rigidbody2D = gameObject.GetComponent<Rigidbody2D>();

        // Arriving without the entrance flag (return_back clears it) spawns at the exit position
        // stored for this scene name; the lookup throws if the name is missing.
        if (!sence_control.be_entrance_flag)
        {
            transform.position = sence_control.exit_position_dic[UnityEngine.SceneManagement.SceneManager.GetActiveScene().name];


        }
        else
        {
            // Through the entrance, a recorded stage above 0 picks a checkpoint keyed
            // chapter*100+session*10+stage, for example chapter 1, session 2, stage 3 gives 123;
            // stage 0 keeps the scene's own placement.
            if (newest_chapter_session_flag && sence_control.stage_in_the_session > 0)
            {
                transform.position = sence_control.sub_position_dic[now_chapter * 100 + now_session * 10 + sence_control.stage_in_the_session];
            }
            else if (!newest_chapter_session_flag && sence_control.stage_in_the_old_session > 0)
            {
                transform.position = sence_control.sub_position_dic[now_chapter * 100 + now_session * 10 + sence_control.stage_in_the_old_session];
            }
        }




        sprite_color = GetComponent<SpriteRenderer>().color;
    }
    private void Restart_s()
    {
        foreach (char c in dictionary_unicode.ui_char)
        {
            dictionary_unicode.ReturnToOriginalUIDic();
        }

        // GetRange copies the checkpoint snapshot, so later edits to picked_kanji_list leave the
        // snapshot intact for the next restart.
        dictionary_unicode.picked_kanji_list = dictionary_unicode.original_picked_kanji_list.GetRange(0, dictionary_unicode.original_picked_kanji_list.Count);

        // Setting the entrance flag makes the reloaded scene's Start place the player at the last
        // checkpoint rather than at an exit.
        sence_control.be_entrance_flag = true;

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }




    private void FixedUpdate()
    {
        Vector2 Vector2_move = new Vector2(Input.GetAxis("Horizontal"), 0f);
        // The axis value lies in [-1, 1]; doubled and multiplied by moveSpeed 6 it gives up to 12
        // force units per physics step.
        Vector2_move *= 2f;

        m_Rigidbody2D.AddForce(Vector2_move * moveSpeed);







        if (RayRan_flag)
        {
            // From white, green drops to -0.02 after 17 steps; alpha then falls 0.01 per step and
            // passes below 0.02 after about 99 more steps, which triggers the restart.
            sprite_color[0] -= 0.06f;
            sprite_color[1] -= 0.06f;
            sprite_color[2] -= 0.06f;

            if (sprite_color[1] <= 0f)
            {
                sprite_color[3] -= 0.01f;
            }

            GetComponent<SpriteRenderer>().color = sprite_color;

            if (sprite_color[3] < 0.02f)
            {
                Restart_s();
            }


        }

        else if (red_zone_count <= 0)
        {

            // Recovery runs only with no ray and no red zone: alpha climbs 0.005 per step until it
            // exceeds 1, then RGB rise 0.04 per step while red is at most 0.784.
            if (sprite_color[3] <= 1f)
            {
                sprite_color[3] += 0.005f;
                GetComponent<SpriteRenderer>().color = sprite_color;
            }
            else
            {
                if (sprite_color[0] <= 0.784f)
                {
                    sprite_color[0] += 0.04f;
                    sprite_color[1] += 0.04f;
                    sprite_color[2] += 0.04f;
                }
                GetComponent<SpriteRenderer>().color = sprite_color;

            }


        }


        // This check is separate from the branch above, so with the ray and a red zone both active
        // RGB fall 0.12 per step; here alpha falls 0.02 per step, twice the ray rate.
        if (red_zone_count > 0)
        {
            sprite_color[0] -= 0.06f;
            sprite_color[1] -= 0.06f;
            sprite_color[2] -= 0.06f;

            if (sprite_color[1] <= 0f)
            {
                sprite_color[3] -= 0.02f;
            }

            GetComponent<SpriteRenderer>().color = sprite_color;

            if (sprite_color[3] < 0.02f)
            {
                Restart_s();
            }


        }



    }

    private void OnGUI()
    {
        // OnGUI can run several times in one frame while GetKeyDown stays true, but jump clears
        // canJump on the first call, so the force is applied once.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (canJump)
            {
                jump();
            }



        }

    }
}
