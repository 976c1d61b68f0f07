/*
 * When a player enters, saves the current kanji list as the restore snapshot, resets the
 * old-session stage and clears the entrance flag so the loaded targetSence spawns the player at
 * its exit position.
 */
using UnityEngine;

using kanji;

public class return_back : MonoBehaviour
{
    public string targetSence;
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.GetComponent<player>() != null)
        {
            dictionary_unicode.original_picked_kanji_list = dictionary_unicode.picked_kanji_list.GetRange(0, dictionary_unicode.picked_kanji_list.Count);


            sence_control.stage_in_the_old_session = 0;


            sence_control.be_entrance_flag = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene(targetSence);


        }

    }


}
