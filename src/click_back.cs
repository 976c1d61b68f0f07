/*
 * On click, this plays a sound, restores the kanji dictionary state from its originals, sets the
 * entrance flags and loads scene "0".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using kanji;
using UnityEngine.EventSystems;

public class click_back : MonoBehaviour
{

    private Button m_Button;
    private AudioSource m_tas;
    void Start()
    {
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = this.gameObject.GetComponent<AudioSource>();
    }

    void ButtonClickTest()
    {
        m_tas.Play();
        // The restore runs once for each entry in ui_char, so an empty ui_char means no restore.
        foreach (char c in dictionary_unicode.ui_char)
        {
            dictionary_unicode.ReturnToOriginalUIDic();
        }
        // GetRange over the full count builds a new list, so later changes to picked_kanji_list
        // leave the original list unchanged.
        dictionary_unicode.picked_kanji_list = dictionary_unicode.original_picked_kanji_list.GetRange(0, dictionary_unicode.original_picked_kanji_list.Count);
        // These static values are set before the load so the next scene can read them.
        kanji.sence_control.be_entrance_flag = true;
        kanji.sence_control.stage_in_the_old_session = 0;
        SceneManager.LoadScene("0");

    }

}
