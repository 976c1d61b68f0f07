/*
 * Makes a slowly rotating world kanji the player can merge with. While the player is inside its
 * trigger it publishes its current kanji to environment_kanji and late_environment_kanji, and on
 * each onButtonClickEvent it tries get_kanji(pressed, own). The first successful merge pulls the
 * player toward it with class1_power, the second calls pull_up with class2_power, and each success
 * replaces the displayed and published kanji. About return_time fixed steps after the last merge,
 * it returns to original_kanji_unicode.
 */
using UnityEngine;

public class kanji_pull : MonoBehaviour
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
        // The event is static, so this subscription outlives the object unless removed; OnDestroy
        // removes it.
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
        // Vector3.back makes the rotation clockwise at 5 degrees per second.
        this.transform.Rotate(Vector3.back * Time.deltaTime * 5f);
    }

    void FixedUpdate()
    {
        if(counter >= 0)
        {
            counter ++;
        }
        // counter is set to 1 on a merge, so with return_time 200 the reset comes 199 fixed steps
        // later unless another merge restarts it.
        if(counter >= return_time)
        {
            counter = -1;
            trigger_level = 0;
            kanji_unicode = original_kanji_unicode;
            // The original kanji is republished only if the player is still inside the trigger.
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
            // Leaving clears both environment values, so button_click stops trying environment
            // merges.
            kanji.dictionary_unicode.environment_kanji = 0;
            kanji.dictionary_unicode.late_environment_kanji = 0;
        }
    }

    private void ResetToOriginalKanjiPic()
    {
        this.gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[original_kanji_unicode];
    }

    /// <summary>
    /// Run by Invoke 0.01 s after a merge, so late_environment_kanji trails environment_kanji.
    /// Because button_click raises the event before reading late_environment_kanji, that same press
    /// still merges against the previous environment kanji.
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

        // The pressed kanji is passed first and this object's kanji second.
        int new_kanji_unicode = kanji.dictionary_unicode.get_kanji(kanji.dictionary_unicode.ui_dic[button_char], kanji_unicode);

        if (new_kanji_unicode > 0)
        {
            trigger_level += 1;

            player player_code;
            if(player_gameobj != null)
            {
                player_code = player_gameobj.GetComponent<player>();
            }
            else
            {
                // With no player object assigned, trigger_level has already risen but the text,
                // kanji and timer stay unchanged.
                return;
            }

            // A third or later merge applies no force and only updates the kanji.
            if(trigger_level <= 1 )
            {
                player_code.pull_position(this.transform.position, this.class1_power);
            }
            else if(trigger_level == 2)
            {
                player_code.pull_up(this.class2_power);
            }

            this.gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[new_kanji_unicode];
            kanji_unicode = new_kanji_unicode;
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            Invoke("LateUpdateEnvironmentKanji", 0.01f);

            // Levels 1 and 2 play merge0 and merge1; higher levels are silent.
            if(trigger_level - 1 >= 0 && trigger_level - 1 <= 1)
            {
                soundAudioSource[trigger_level-1].Play();
            }

            counter = 1;
        }
    }
}
