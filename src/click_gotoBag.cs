/*
 * Moves from the main page to the bag page with an exit animation. A click enables the parent's
 * Animator, sets kiete_flag, tears down kanji_press_anime and enables CameraTex. Update waits for
 * ui_page_kiete to finish, then shows bag_canva and hides the parent. Without the flag, Update
 * disables the Animator once ui_page_to_default has played through.
 */
using UnityEngine;
using UnityEngine.UI;

public class click_gotoBag : MonoBehaviour
{

    private Button m_Button;
    public GameObject m_cam;
    public GameObject bag_canva;
    public GameObject kanji_press_anime_obj;
    private Animator m_animator;

    void Start()
    {
        // The bag button is hidden until newest_chapter is above 1.
        if (kanji.sence_control.newest_chapter <= 1)
        {
            this.gameObject.SetActive(false);
        }
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_animator = this.transform.parent.gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Makes the same switch as the end of the exit animation in Update.
    /// </summary>
    private void changeActive()
    {
        bag_canva.SetActive(true);
        this.transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_animator.enabled)
        {
            if (!m_animator.GetBool("kiete_flag"))
            {
                AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("ui_page_to_default"))
                {
                    // A normalizedTime above 1 means the state has played through once.
                    if (stateInfo.normalizedTime > 1f)
                    {
                        m_animator.enabled = false;
                    }
                }
            }
            else
            {
                AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName("ui_page_kiete"))
                {
                    if (stateInfo.normalizedTime > 1f)
                    {
                        bag_canva.SetActive(true);
                        // This button is a child of the parent being deactivated, so its Update
                        // also stops, and the switch happens only once.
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

        this.kanji_press_anime_obj.GetComponent<kanji_press_anime>().ForceDestroy();

        m_cam.GetComponent<CameraTex>().enabled = true;
    }

}
