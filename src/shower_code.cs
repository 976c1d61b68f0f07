/*
 * Builds a typed code in this TextMesh from key presses: <- deletes the last character, 完成 does
 * nothing, and any other key is appended. After each change, matching a fixed code loads scene
 * 0-1.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class shower_code : MonoBehaviour
{
    TextMesh tm;
    void Start()
    {
        tm=GetComponent<TextMesh>();
    }

    void check(string code)
    {
        if(code=="ZMSHUCBHYJH")
        {
            SceneManager.LoadScene("0-1");
        }
    }
    public void press(string key)
    {
        if(key=="<-")
        {
            if(tm.text.Length>0)
            {
                tm.text=tm.text.Substring(0,tm.text.Length-1);
                check(tm.text);
            }
        }
        else if(key=="完成")
        {
            return;
        }
        else
        {
            tm.text+=key;
            check(tm.text);
        }
        
    }
}
