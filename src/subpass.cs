/*
 * Checkpoint whose stage number is sits. Start works out whether this scene is the newest one
 * reached and removes the checkpoint if its number is at or below the stage already recorded. A
 * player entering a remaining checkpoint snapshots the kanji list, sets the entrance flag, records
 * progress and saves when in the newest session, then removes the checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using kanji;

public class subpass : MonoBehaviour
{
    public int sits;



    string scn;
    int now_chapter;
    int now_session;

    bool enable_flag;

    bool newest_chapter_session_flag;



    void Start()
    {
        scn = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        now_chapter = int.Parse(scn[0].ToString());
        now_session = int.Parse(scn[2].ToString());


        if (sence_control.newest_chapter * 10 + sence_control.newest_session > now_chapter * 10 + now_session)
        {
            newest_chapter_session_flag = false;
        }
        else
        {
            newest_chapter_session_flag = true;
        }

        // For example, in the newest session with stage_in_the_session 2, checkpoints with sits 1
        // and 2 are removed and sits 3 stays.
        if (newest_chapter_session_flag && sits <= sence_control.stage_in_the_session)
        {
            Object.Destroy(gameObject);
            return;
        }
        else if (!newest_chapter_session_flag && sits <= sence_control.stage_in_the_old_session)
        {
            Object.Destroy(gameObject);
            return;
        }

        // enable_flag is only set for checkpoints that survive Start, so OnTriggerEnter2D records
        // nothing for ones being destroyed.
        enable_flag = true;
    }




    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && enable_flag)
        {
            dictionary_unicode.original_picked_kanji_list = dictionary_unicode.picked_kanji_list.GetRange(0, dictionary_unicode.picked_kanji_list.Count);


            sence_control.be_entrance_flag = true;

            // Newest progress and the save file only change in the newest session; replaying an
            // old session updates only stage_in_the_old_session, which player.Start uses for
            // spawning there.
            if (newest_chapter_session_flag)
            {
                sence_control.newest_chapter = now_chapter;
                sence_control.newest_session = now_session;
                sence_control.stage_in_the_session = sits;

                write_save_file.do_write_file();
            }


            sence_control.stage_in_the_old_session = sits;

            Object.Destroy(gameObject);
        }
    }




}
