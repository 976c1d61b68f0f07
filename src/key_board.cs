using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Key whose label text is sent as input; the label is read once at Start.
/// </summary>
public class key_board : MonoBehaviour
{
    public GameObject m_shower;
    AudioSource m_tas;
    string tx;
    void Start()
    {
        m_tas=GetComponent<AudioSource>();
        tx=GetComponent<TextMesh>().text;
    }
    void OnMouseDown()
    {
        m_tas.Play();
        m_shower.GetComponent<shower_code>().press(tx);
        
    }
}
