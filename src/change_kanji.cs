/*
 * Swaps the text of this TextMesh with a fade. changeKanjiTo stores the new text. Each physics
 * step then lowers alpha by 0.08 until it drops below 0.02, swaps the text, and raises alpha by
 * 0.08 until it is above 0.98.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class change_kanji : MonoBehaviour
{
    // Start is called before the first frame update
    bool change_flag;
    bool kie_flag;
    string target_s;
    Color text_color;
    void Start()
    {
        text_color=gameObject.GetComponent<TextMesh>().color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void changeKanjiTo(string new_kanji)
    {
        target_s=new_kanji;
        kie_flag=true;
        change_flag=true;
    }

    void FixedUpdate()
    {
        if(change_flag)
        {
            if(kie_flag)//变浅
            {
                // From alpha 1 it takes 13 steps to fall below 0.02 (1 − 13×0.08 = −0.04), so the
                // text swaps while invisible.
                text_color[3]-=0.08f;
                gameObject.GetComponent<TextMesh>().color=text_color;
                if(text_color[3]<0.02)
                {
                    gameObject.GetComponent<TextMesh>().text=target_s;
                    kie_flag=false;
                }
            }
            else//变深
            {
                text_color[3]+=0.08f;
                gameObject.GetComponent<TextMesh>().color=text_color;
                if(text_color[3]>0.98)
                {
                    kie_flag=true;
                    change_flag=false;
                }
            }
        }
        
    }
}
