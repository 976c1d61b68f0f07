/*
 * Same world-kanji behaviour as kanji_pull, but it rotates its parent, shows the kanji on the
 * parent's TextMesh, and a first merge calls push_position instead of pull_position. While the
 * player is inside the trigger it publishes its kanji to environment_kanji and
 * late_environment_kanji; on each onButtonClickEvent it tries get_kanji(pressed, own). The first
 * success pushes the player with class1_power, the second calls pull_up with class2_power, and
 * later ones only change the kanji. About return_time fixed steps after the last merge it returns
 * to original_kanji_unicode.
 */
using UnityEngine;

public class kanji_push : MonoBehaviour
{
    /// <summary>
    /// Revert timer: -1 means idle, otherwise fixed steps since the last merge.
    /// </summary>
    private int counter = -1;
    public int class1_power = 300;
    public int class2_power = 1000;
    public int return_time = 200;

    private AudioClip[] sound = new AudioClip[2];
    private AudioSource[] soundAudioSource = new AudioSource[2];
    private bool trigger_flag = false;
    private int trigger_level = 0;
    public int original_kanji_unicode;
    private int kanji_unicode;
    public GameObject player_gameobj;

    // Start is called before the first frame update
    void Start()
    {
        kanji_unicode = original_kanji_unicode;
        // Subscribes to the static press event; OnDestroy unsubscribes so the event does not keep
        // calling a destroyed object.
        kanji_press_anime.onButtonClickEvent += new kanji_press_anime.ButtonClickEvent(reactionForButtonClickEvent);

        for (int i = 0; i < 2; i++)
        {
            sound[i] = Resources.Load<AudioClip>("Sounds/merge" + System.Convert.ToString(i));
            soundAudioSource[i] = gameObject.AddComponent<AudioSource>();
            soundAudioSource[i].clip = sound[i];
            soundAudioSource[i].playOnAwake = false;
            soundAudioSource[i].volume = 0.3f;
        }
    }

    void OnDestroy()
    {
        kanji_press_anime.onButtonClickEvent -= reactionForButtonClickEvent;
    }

    private void Update()
    {
        // The parent carries the TextMesh and rotates clockwise at 5 degrees per second, taking
        // this trigger with it.
        this.transform.parent.transform.Rotate(Vector3.back * Time.deltaTime * 5f);
    }

    void FixedUpdate()
    {
        if (counter >= 0)
        {
            counter++;
        }
        // Set to 1 on a merge, so with return_time 200 the reset comes 199 fixed steps later
        // unless another merge restarts it.
        if (counter >= return_time)
        {
            counter = -1;
            trigger_level = 0;
            kanji_unicode = original_kanji_unicode;
            // The original kanji is republished only while the player is still inside.
            if (trigger_flag)
            {
                kanji.dictionary_unicode.environment_kanji = kanji_unicode;
                kanji.dictionary_unicode.late_environment_kanji = kanji_unicode;
            }
            ResetToOriginalKanjiPic();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<player>() != null)
        {
            trigger_flag = true;
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            kanji.dictionary_unicode.late_environment_kanji = kanji_unicode;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<player>() != null)
        {
            trigger_flag = false;
            // Clearing both values on exit stops button_click from trying environment merges.
            kanji.dictionary_unicode.environment_kanji = 0;
            kanji.dictionary_unicode.late_environment_kanji = 0;
        }
    }

    private void ResetToOriginalKanjiPic()
    {
        this.gameObject.transform.parent.gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[original_kanji_unicode];
    }

    /// <summary>
    /// Invoked 0.01 s after a merge, so during the press that raised the event, button_click still
    /// reads the previous late_environment_kanji.
    /// </summary>
    private void LateUpdateEnvironmentKanji()
    {
        kanji.dictionary_unicode.late_environment_kanji = kanji.dictionary_unicode.environment_kanji;
    }

    private void reactionForButtonClickEvent(char button_char)
    {
        if (!trigger_flag)
        {
            return;
        }

        // Argument order is pressed kanji first, own kanji second.
        int new_kanji_unicode = kanji.dictionary_unicode.get_kanji(kanji.dictionary_unicode.ui_dic[button_char], kanji_unicode);

        if (new_kanji_unicode > 0)
        {
            trigger_level += 1;

            player player_code;
            if (player_gameobj != null)
            {
                player_code = player_gameobj.GetComponent<player>();
            }
            else
            {
                // Without a player object, trigger_level has risen but nothing else changes.
                return;
            }

            // The push direction comes from this trigger's position, not the parent's.
            if (trigger_level <= 1)
            {
                player_code.push_position(this.transform.position, this.class1_power);
            }
            else if (trigger_level == 2)
            {
                player_code.pull_up(this.class2_power);
            }

            this.gameObject.transform.parent.gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[new_kanji_unicode];
            kanji_unicode = new_kanji_unicode;
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            Invoke("LateUpdateEnvironmentKanji", 0.01f);

            // Only levels 1 and 2 play a sound, merge0 or merge1.
            if (trigger_level - 1 >= 0 && trigger_level - 1 <= 1)
            {
                soundAudioSource[trigger_level - 1].Play();
            }

            counter = 1;
        }
    }
}
