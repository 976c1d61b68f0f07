/*
 * Clicking stores targetNum as kanji.settings.moveable_scroll_flag, plays this object's sound if
 * any, and shows one of two objects: gobs[1] when true, gobs[0] when false. Choosing the current
 * value again does nothing.
 */
using Common.EventBus;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class click_select_yaogan : MonoBehaviour
{
    public bool targetNum;
    AudioSource m_tas;

    public List<GameObject> gobs;
    // Start is called before the first frame update
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }
    void mySetActive(GameObject go, bool state)
    {
        if(go==null)
            return;
        if(go.activeSelf!=state)
            go.SetActive(state);
    }
    
    void OnMouseDown()
    {
        if(targetNum==kanji.settings.moveable_scroll_flag)
            return;
        kanji.settings.moveable_scroll_flag=targetNum;
        if(m_tas!=null)
            m_tas.Play();

        // gobs needs at least two entries.
        mySetActive(gobs[0], !targetNum);
        mySetActive(gobs[1], targetNum);
        
    }
}
