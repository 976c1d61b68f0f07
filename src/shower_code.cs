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

    /// <summary>
    /// The code is checked after every key, including backspace, so an exact match loads at once.
    /// </summary>
    void check(string x)
    {
        if(x=="ZMSHUCBHYJH")
        {
            SceneManager.LoadScene("0-1");
        }
    }
    public void press(string x)
    {
        if(x=="<-")
        {
            if(tm.text.Length>0)
            {
                tm.text=tm.text.Substring(0,tm.text.Length-1);
                check(tm.text);
            }
        }
        else if(x=="完成")
        {
            return;
        }
        else
        {
            tm.text+=x;
            check(tm.text);
        }
        
    }
}
