/*
 * Makes a slowly rotating world character that the player can merge with a slotted character while
 * standing inside its trigger. Entering or leaving the trigger writes this object's current code,
 * or 0, into the shared environment_kanji and late_environment_kanji fields. A click event from
 * kanji_press_anime then asks get_kanji to combine the pressed slot with this code. A positive
 * result swaps the shown text, moves the player, hides m_canv, plays a sound and starts counter,
 * which FixedUpdate advances until return_time to restore the original code and text.
 */
using UnityEngine;

public class kanji_enter25 : MonoBehaviour
{
    bool trigger_flag;
    int kanji_unicode;
    public int original_kanji_unicode;
    public GameObject player_gameobj;
    public GameObject m_canv;
    public GameObject m_canv_sp;

    public GameObject m_dajia_control;
    dajia_control dc;
    AudioClip sound;
    AudioSource soundAudioSource;

    void Start()
    {
        dc = m_dajia_control.GetComponent<dajia_control>();
        // kanji_unicode is the code currently shown and used for merging; original_kanji_unicode
        // is what the timeout in FixedUpdate restores.
        kanji_unicode = original_kanji_unicode;
        // Subscribes to kanji_press_anime's event until this object is destroyed.
        kanji_press_anime.onButtonClickEvent += reactionForButtonClickEvent;
        
        sound = Resources.Load<AudioClip>("Sounds/merge0");
        // The AudioSource is added at runtime and only played on a successful merge, since
        // playOnAwake is off.
        soundAudioSource = gameObject.AddComponent<AudioSource>();
        soundAudioSource.clip = sound;
        soundAudioSource.playOnAwake = false;
        soundAudioSource.volume= 0.3f;
    }

    void OnDestroy()
    {
        // The event is accessed through the class name, so it is static; without this removal the
        // destroyed object would still receive clicks.
        kanji_press_anime.onButtonClickEvent -= reactionForButtonClickEvent;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * 5);
    }

    /// <summary>
    /// -1 means no timer is running; a merge sets it to 1, and FixedUpdate counts it up to
    /// return_time.
    /// </summary>
    int counter = -1;
    public int return_time=200;

    private void FixedUpdate()
    {
        if(counter >= 0)
        {
            counter += 1;
        }
        // Example: with return_time 200 and counter set to 1 by a merge, this reset runs 199 fixed
        // steps later. The shared fields get the original code only if the player is still inside;
        // a player who left keeps the 0 written on exit.
        if(counter >= return_time)
        {
            counter = -1;
            kanji_unicode = original_kanji_unicode;
            if(trigger_flag)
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
            // Zero clears the environment slot; button_click in kanji_press_anime25 tries an
            // environment merge only when late_environment_kanji is above 0.
            kanji.dictionary_unicode.environment_kanji = 0;
            kanji.dictionary_unicode.late_environment_kanji = 0;
        }
    }

    void ResetToOriginalKanjiPic()
    {
        gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[original_kanji_unicode];
    }

    void LateUpdateEnvironmentKanji()
    {
        // Called through Invoke 0.01 s after a merge, so until then late_environment_kanji keeps
        // the previous code while environment_kanji already holds the new one.
        kanji.dictionary_unicode.late_environment_kanji = kanji.dictionary_unicode.environment_kanji;
    }

    void LateNewCanva()
    {
        m_canv_sp.SetActive(true);
    }

    void reactionForButtonClickEvent(char button_char)
    {
        // Clicks are ignored unless the player stands inside this trigger.
        if(!trigger_flag)
        {
            return;
        }
        // The pressed slot's code comes from ui_dic and is combined with the current code; only a
        // positive result counts as a merge.
        int new_kanji =kanji.dictionary_unicode.get_kanji(
            kanji.dictionary_unicode.ui_dic[button_char], kanji_unicode);
        if(new_kanji>0)
        {
            if (player_gameobj == null)
                return;
            player_gameobj.transform.position = new Vector3(-17.3f, -2.5f, 0f);
            m_canv.SetActive(false);
            gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[new_kanji];
            kanji_unicode = new_kanji;
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            dc.new_game();
            Invoke("LateUpdateEnvironmentKanji", 0.01f);
            Invoke("LateNewCanva", 2f);
            soundAudioSource.Play();
            // Setting 1 arms the FixedUpdate timer that later restores the original character.
            counter = 1;
        }
    }
}
