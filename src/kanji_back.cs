/*
 * Leaves the falling-kanji game: a click plays a sound, stops the player and puts it at (-17.5,
 * 3), points the camera back at it, ends the game with destroy_game and hides m_canv_sp, then
 * shows m_canv two seconds later through LateNewCanva.
 */
using UnityEngine;
using UnityEngine.UI;

public class kanji_back : MonoBehaviour
{


	Button m_Button;
    private AudioSource m_tas;
    public GameObject player_gameobj;
    public GameObject m_canv;
    public GameObject m_canv_sp;
    public GameObject m_camera;
    public GameObject m_adsoc,m_eluosifangkuai_control;
    private kanji_eluosifangkuai_control kec;
	
    public GameObject less1500, more1500, final_obj;
    // Start is called before the first frame update
    void Start()
    {
        m_Button = gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = m_adsoc.GetComponent<AudioSource>();
		kec = m_eluosifangkuai_control.GetComponent<kanji_eluosifangkuai_control>();
    }
	void LateNewCanva()
	{
		m_canv.SetActive(true);
	}
	void ButtonClickTest()
    {
        m_tas.Play();
        player_gameobj.GetComponent<Rigidbody2D>().velocity = new Vector3(0.0f,0.0f,0.0f);
        player_gameobj.transform.position = new Vector3(-17.5f, 3f, 0.0f);
        m_camera.GetComponent<camera>().target = player_gameobj.transform;

        // more1500 is active only after refresh_score saw a score of 1000 or more, so only then
        // does final_obj start floating up through my_start.
        if (less1500.activeInHierarchy == false && more1500.activeInHierarchy == true) {
            final_obj.GetComponent<up>().my_start();
        }

		kec.destroy_game();
        m_canv_sp.SetActive(false);
		Invoke("LateNewCanva",2.0f);
    }
}
