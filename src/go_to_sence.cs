/*
 * Acts as a scene link. Once the save data has loaded, it keeps its object only if targetSence is
 * in the enterable list and otherwise destroys it; a click plays its sound and loads that scene if
 * allowed.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class go_to_sence : MonoBehaviour
{
    public string targetSence;
    private bool enter_flag=false;
    AudioSource m_tas;
    
    // Start is called before the first frame update
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }
    void Update()
    {
        if(!enter_flag && kanji.sence_control.loaded_flag)
        {
            if(kanji.sence_control.enterable_list.FindIndex(x=>x==targetSence)>=0)
            {
                enter_flag=true;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
    void OnMouseDown()
    {
        if(m_tas!=null)
            m_tas.Play();
        if(enter_flag)
            SceneManager.LoadScene(targetSence);
    }
}
