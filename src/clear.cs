/*
 * Runs a hold-to-erase reset: while the mouse is held on this object, progress grows and four
 * masks fade one after another, with the sound restarted whenever it stops. Releasing lets
 * progress fall back and the masks return. Past 4.0 the erase is complete. On the next physics
 * step the save file is deleted, the shared progress in kanji.dictionary_unicode and
 * kanji.sence_control is set back to its starting values, and the scene reloads.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class clear : MonoBehaviour
{
    public GameObject mask1;
    public GameObject mask2;
    public GameObject mask3;
    public GameObject mask4;
    Vector4 mask1_color;
    Vector4 mask2_color;
    Vector4 mask3_color;
    Vector4 mask4_color;
    bool draging_flag;
    float erase_progress;
    AudioSource mas;

    //可以点击特征, 即游戏是否结束
    bool drag_able_flag=true;
    // Start is called before the first frame update
    void Start()
    {
        erase_progress=0.0f;
        mask1_color=mask1.GetComponent<SpriteRenderer>().color;
        mask2_color=mask2.GetComponent<SpriteRenderer>().color;
        mask3_color=mask3.GetComponent<SpriteRenderer>().color;
        mask4_color=mask4.GetComponent<SpriteRenderer>().color;
        mas=gameObject.GetComponent<AudioSource>();
    }
    /// <summary>
    /// Keeps each mask's alpha in 0 to 1, since the offsets 1 to 4 minus progress run outside that
    /// range.
    /// </summary>
    float bound01(float x)
    {
        if(x<0)
            return 0;
        if(x>1)
            return 1;
        return x;
    }

    void FixedUpdate()
    {
        if(drag_able_flag && draging_flag)
        {
            if(erase_progress<=4.0f)
            {
                // Each step adds 0.012, so going from 0 past 4.0 takes about 334 steps.
                erase_progress+=0.5f*0.012f/0.5f;
                if(!mas.isPlaying)
                {
                    mas.Play();
                }
                // Mask n gets alpha n − progress, clamped, so mask 1 is gone at progress 1 and
                // mask 4 last, at 4; progress 1.5 gives alphas 0, 0.5, 1, 1.
                mask1_color[3]=bound01(1.0f-erase_progress);
                mask2_color[3]=bound01(2.0f-erase_progress);
                mask3_color[3]=bound01(3.0f-erase_progress);
                mask4_color[3]=bound01(4.0f-erase_progress);
                mask1.GetComponent<SpriteRenderer>().color=mask1_color;
                mask2.GetComponent<SpriteRenderer>().color=mask2_color;
                mask3.GetComponent<SpriteRenderer>().color=mask3_color;
                mask4.GetComponent<SpriteRenderer>().color=mask4_color;
            }
            else
            {
                drag_able_flag=false;
            }
        }
        else if(drag_able_flag && !draging_flag)
        {
            // Releasing drains progress by 0.02 a step, faster than it builds up; it may end
            // slightly below 0, which the clamp turns into full alpha.
            if(erase_progress>=0)
            {
                if(mas.isPlaying)
                {
                    mas.Stop();
                }
                erase_progress-=0.02f;
                mask1_color[3]=bound01(1.0f-erase_progress);
                mask2_color[3]=bound01(2.0f-erase_progress);
                mask3_color[3]=bound01(3.0f-erase_progress);
                mask4_color[3]=bound01(4.0f-erase_progress);
                mask1.GetComponent<SpriteRenderer>().color=mask1_color;
                mask2.GetComponent<SpriteRenderer>().color=mask2_color;
                mask3.GetComponent<SpriteRenderer>().color=mask3_color;
                mask4.GetComponent<SpriteRenderer>().color=mask4_color;
            }
        }
        else if(!drag_able_flag)
        {
                //重置游戏
                if(File.Exists(kanji.sence_control.save_file_name))
                    File.Delete(kanji.sence_control.save_file_name);
                foreach (var x in kanji.dictionary_unicode.ui_char)
                {
                    kanji.dictionary_unicode.ui_page1_dic[x]=-1;
                    kanji.dictionary_unicode.ui_page2_dic[x]=-1;
                }
                kanji.dictionary_unicode.original_picked_kanji_list.Clear();
                kanji.dictionary_unicode.picked_kanji_list.Clear();
                // Only stages 1-1 and 1-0 stay enterable after the reset, with chapter and session
                // back to 1.
                kanji.sence_control.enterable_list.Clear();
                kanji.sence_control.enterable_list.Add("1-1");
                kanji.sence_control.enterable_list.Add("1-0");
                kanji.sence_control.newest_chapter=1;
                kanji.sence_control.newest_session=1;
                kanji.sence_control.stage_in_the_session=0;
                kanji.sence_control.stage_in_the_old_session=0;
                
                drag_able_flag=true;
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);//重新加载本场景
        }
    }
    void OnMouseDown()
    {
        draging_flag=true;
    }
    void OnMouseUp()
    {
        draging_flag=false;
    }
}
