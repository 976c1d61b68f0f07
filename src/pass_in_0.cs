/*
 * When an object tagged Player collides with this one, restores the UI dictionaries through
 * ReturnToOriginalUIDic, resets picked_kanji_list to a copy of original_picked_kanji_list and
 * loads scene 1-1.
 */
using Common.EventBus;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pass_in_0 : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag=="Player")
        {
            foreach (var x in kanji.dictionary_unicode.ui_char)
            {
                kanji.dictionary_unicode.ReturnToOriginalUIDic();
            }
            kanji.dictionary_unicode.picked_kanji_list=kanji.dictionary_unicode.original_picked_kanji_list.GetRange(0,kanji.dictionary_unicode.original_picked_kanji_list.Count);
            SceneManager.LoadScene("1-1");
        }
    }
}
