/*
 * Acts as a checkpoint inside a scene. Start reads chapter and session from the scene name and
 * decides whether this is the newest scene reached. If the saved stage already reaches sits, it
 * moves tomoveGamObj to moveto and destroys todesGamObj. When a NeedDestroy object enters, the
 * stage counters rise to sits, and the save file is written only for the newest scene.
 */
using UnityEngine;
using kanji;
using UnityEngine.SceneManagement;

public class subpass_move_something : MonoBehaviour
{
    public int sits;

    public GameObject tomoveGamObj;
    public GameObject todesGamObj;
    public Vector2 moveto;
    private string scn;
    private int now_chapter;
    private int now_session;
    private bool newest_chapter_session_flag;
    // Start is called before the first frame update
    void Start()
    {
        scn = SceneManager.GetActiveScene().name;
        // Characters 0 and 2 must be digits or int.Parse throws; a name like "2-3" gives chapter 2
        // and session 3.
        now_chapter = int.Parse((scn[0]).ToString());
        now_session = int.Parse((scn[2]).ToString());
        // Scenes rank as chapter*10+session: with newest 2-5 (25) and this scene 2-3 (23), this is
        // an old scene.
        if (sence_control.newest_chapter * (10) + sence_control.newest_session > now_chapter * (10) + now_session)
        {
            newest_chapter_session_flag = false;
        }
        else
        {
            newest_chapter_session_flag = true;
        }
        if (newest_chapter_session_flag)
        {
            if(sence_control.stage_in_the_session >= this.sits)
            {
                tomoveGamObj.transform.position = moveto;
                Destroy(todesGamObj);
            }
        }
        else
        {
            if (sence_control.stage_in_the_old_session >= this.sits)
            {
                tomoveGamObj.transform.position = moveto;
                Destroy(todesGamObj);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("NeedDestroy"))
        {
            if (newest_chapter_session_flag)
            {
                if(sence_control.stage_in_the_session < this.sits)
                {
                    sence_control.stage_in_the_session = this.sits;
                    write_save_file.do_write_file();
                }
            }
            if (sence_control.stage_in_the_old_session < this.sits)
            {
                sence_control.stage_in_the_old_session = this.sits;
            }
        }
    }

}
