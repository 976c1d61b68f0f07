/*
 * Returns from the bag page to the game. On click it starts the parent's exit animation, calls
 * end_Gaosi if CameraTex is active, and clears the current kanji selection. It also destroys the
 * right-side kanji objects and the left content. When ui_bag_kiete finishes, Update writes the
 * save file, shows main_canva and hides the bag page.
 */
using UnityEngine;
using UnityEngine.UI;
using kanji;
using UnityEngine.EventSystems;

public class click_returnToGame : MonoBehaviour
{

    private Button m_Button;
    private AudioSource m_tas;
    public GameObject m_cam;
    public GameObject main_canva;
    public GameObject m_content;
    private Animator m_animator;

    void Start()
    {
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = this.gameObject.GetComponent<AudioSource>();
        m_animator = this.transform.parent.gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        if (m_animator.enabled)
        {
            if (!m_animator.GetBool("kiete_flag"))
            {
                AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);//当前是第0层
                if (stateInfo.IsName("ui_bag_to_default"))
                {
                    if (stateInfo.normalizedTime > 1f)//执行完了
                    {
                        m_animator.enabled = false;
                    }
                }
            }
            else
            {
                AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);//当前是第0层
                if (stateInfo.IsName("ui_bag_kiete"))
                {
                    if (stateInfo.normalizedTime > 1f)//执行完了
                    {
                        // This button sits under the parent it deactivates, which stops this
                        // Update, so the save runs once per exit.
                        kanji.write_save_file.do_write_file();
                        main_canva.SetActive(true);
                        this.transform.parent.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void ButtonClickTest()
    {
        m_animator.enabled = true;
        m_animator.SetBool("kiete_flag", true);
        // end_Gaosi is called only when CameraTex is both active and enabled.
        if (m_cam.GetComponent<CameraTex>().isActiveAndEnabled)
        {
            m_cam.GetComponent<CameraTex>().end_Gaosi();
        }

        // Resets the current selection to null and -1 before the bag page closes.
        kanji.dictionary_unicode.now_erannta_kanji_obj = null;
        kanji.dictionary_unicode.now_erannta_kanji_unicode = -1;

        foreach (GameObject go in dictionary_unicode.right_kanji_gameobj)
        {
            // The null check skips entries already destroyed. The list is cleared afterward so no
            // stale references remain.
            if (go != null)
            {
                go.GetComponent<bag_right_click_kanji>().ForceDestroy();
            }
        }
        dictionary_unicode.right_kanji_gameobj.Clear();

        this.m_content.GetComponent<bag_left_on_enable>().ForceDestroy();
    }

}
