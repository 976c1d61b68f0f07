/*
 * Plays this object's sound, if any, and loads targetSence on click, with no check of which stages
 * are enterable.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class go_to_sence01 : MonoBehaviour
{
    public string targetSence;
    AudioSource m_tas;

    
    // Start is called before the first frame update
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        if(m_tas!=null)
            m_tas.Play();
        
        SceneManager.LoadScene(targetSence);
    }
}
