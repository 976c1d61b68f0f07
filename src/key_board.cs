/*
 * Acts as a key: clicking plays its sound and passes its own TextMesh text, read once in Start, to
 * press on the shower_code of m_shower.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class key_board : MonoBehaviour
{
    public GameObject m_shower;
    AudioSource m_tas;
    string label_text;
    void Start()
    {
        m_tas=GetComponent<AudioSource>();
        label_text=GetComponent<TextMesh>().text;
    }
    void OnMouseDown()
    {
        m_tas.Play();
        m_shower.GetComponent<shower_code>().press(label_text);
        
    }
}
