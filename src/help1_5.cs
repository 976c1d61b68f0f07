/*
 * On click, plays the sound on m_adsoc, pauses the falling-kanji game with start_pause and shows
 * help_obj, which the end_help1_5 button later hides while resuming the game. Components are
 * fetched once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class help1_5 : MonoBehaviour
{


	Button m_Button;
    private AudioSource m_tas;
    public GameObject m_eluosifangkuai_control;
    private kanji_eluosifangkuai_control kec;
    public GameObject m_adsoc;
    public GameObject help_obj;
    // Start is called before the first frame update
    void Start()
    {
        m_Button = gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = m_adsoc.GetComponent<AudioSource>();
		kec = m_eluosifangkuai_control.GetComponent<kanji_eluosifangkuai_control>();
    }
	void ButtonClickTest()
    {
        m_tas.Play();
		kec.start_pause();
        help_obj.SetActive(true);
    }
}
