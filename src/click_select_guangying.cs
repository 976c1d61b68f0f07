/*
 * Clicking stores targetNum as the renderer-selection flag in kanji.settings, plays this object's
 * sound if it has one, and shows only the entry of gobs at index targetNum, hiding all others.
 * Clicking the value already chosen does nothing.
 */
using Common.EventBus;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class click_select_guangying : MonoBehaviour
{
    public int targetNum;
    AudioSource m_tas;

    public List<GameObject> gobs;
    // Start is called before the first frame update
    void Start()
    {
        m_tas=gameObject.GetComponent<AudioSource>();
    }
    /// <summary>
    /// Null entries are skipped, and only a changed state is applied.
    /// </summary>
    void mySetActive(GameObject go, bool state)
    {
        if(go==null)
            return;
        if(go.activeSelf!=state)
            go.SetActive(state);
    }
    
    void OnMouseDown()
    {
        if(targetNum==kanji.settings.no_xiaomi_huawei_flag)
            return;
        kanji.settings.no_xiaomi_huawei_flag=targetNum;
        if(m_tas!=null)
            m_tas.Play();
        for(int i=0; i<gobs.Count; i++)
        {
            if(i==targetNum)
            {
                mySetActive(gobs[i],true);
            }
            else
            {
                mySetActive(gobs[i],false);
            }
        }
    }
}
