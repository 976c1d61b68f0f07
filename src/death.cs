/*
 * When a Player-tagged collider enters this trigger, restores the kanji dictionaries and the
 * picked list from their originals, then reloads the active scene.
 */
using kanji;
using UnityEngine;
using UnityEngine.SceneManagement;

public class death : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            foreach (char c in dictionary_unicode.ui_char)
            {
                dictionary_unicode.ReturnToOriginalUIDic();
            }
            // GetRange builds a new list, so edits in the reloaded scene leave the original list
            // unchanged.
            dictionary_unicode.picked_kanji_list = dictionary_unicode.original_picked_kanji_list.GetRange(0, dictionary_unicode.original_picked_kanji_list.Count);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
