/*
 * Resumes the falling-kanji game that help1_5 paused: a click calls end_pause on the controller
 * looked up in Start, then deactivates this button's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class end_help1_5 : MonoBehaviour
{


	Button m_Button;
    private AudioSource m_tas;
    public GameObject m_eluosifangkuai_control;
    private kanji_eluosifangkuai_control kec;
    // Start is called before the first frame update
    void Start()
    {
        m_Button = gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
		kec = m_eluosifangkuai_control.GetComponent<kanji_eluosifangkuai_control>();
    }
	void ButtonClickTest()
    {
		kec.end_pause();
        gameObject.SetActive(false);
    }
}
