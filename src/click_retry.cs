/*
 * Restarts the current scene from a retry button, accepting clicks only after a two-second delay
 * from Start. A click just disables the button and sets answer_flag. The next FixedUpdate plays
 * the sound, restores the kanji state, sets both environment values to -1 and reloads the active
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using kanji;
using UnityEngine.EventSystems;

public class click_retry : MonoBehaviour
{

    private Button m_Button;
    private AudioSource m_tas;
    bool answer_flag;
    bool can_flag;

    void Start()
    {
        this.answer_flag = false;
        this.can_flag = false;
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = this.gameObject.GetComponent<AudioSource>();
        // Clicks are ignored until can_myself runs two seconds later.
        Invoke("can_myself", 2);

    }
    void can_myself()
    {
        can_flag = true;
    }
    void FixedUpdate()
    {
        if (answer_flag && can_flag)
        {
            // can_flag is cleared first so the reload block runs only once.
            can_flag = false;
            m_tas.Play();
            // The restore runs once for each entry in ui_char, so an empty ui_char means no
            // restore.
            foreach (char c in dictionary_unicode.ui_char)
            {
                dictionary_unicode.ReturnToOriginalUIDic();
            }
            dictionary_unicode.picked_kanji_list = dictionary_unicode.original_picked_kanji_list.GetRange(0, dictionary_unicode.original_picked_kanji_list.Count);
            dictionary_unicode.environment_kanji = -1;
            dictionary_unicode.late_environment_kanji = -1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);    //refresh
        }
    }

    void ButtonClickTest()
    {
        if (can_flag)
        {
            // Disabling the Button component stops any further clicks from being handled.
            m_Button.enabled = false;
            answer_flag = true;
        }
    }

}
