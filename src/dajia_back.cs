/*
 * Ends the Dajia game when the button is clicked. It plays a sound, stops the player and moves it
 * to a fixed spot, and starts the final up25 sequence when more1500 is shown and less1500 is not.
 * It then calls destroy_game, hides m_canv_sp and shows m_canv two seconds later through
 * LateNewCanva.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class dajia_back : MonoBehaviour
{
    private Button m_Button;
    AudioSource m_tas;
    public GameObject player_gameobj;
    public GameObject m_canv;
    public GameObject m_canv_sp;
    public GameObject m_adsoc;
    public GameObject m_dajia_control;
    dajia_control dc;

    public GameObject less1500;
    public GameObject more1500;
    public GameObject final_obj;
    // Start is called before the first frame update
    void Start()
    {
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = m_adsoc.GetComponent<AudioSource>();
        dc = m_dajia_control.GetComponent<dajia_control>();
    }
    void LateNewCanva()
    {
        m_canv.SetActive(true);
    }
    private void ButtonClickTest()
    {
        m_tas.Play();
        // Velocity is cleared before the jump so the player does not carry its old motion to the
        // new spot.
        player_gameobj.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        player_gameobj.transform.position = new Vector3((float)-91.8, (float)-5.6, 0);
        if (!less1500.activeInHierarchy && more1500.activeInHierarchy)
        {
            final_obj.GetComponent<up25>().my_start();
        }
        dc.destroy_game();
        m_canv_sp.SetActive(false);
        this.Invoke("LateNewCanva", 2f);
    }
}
