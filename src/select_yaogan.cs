/*
 * Once the save data has loaded, hides this object unless moveable_scroll_flag equals targetNum;
 * the check is made only once.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class select_yaogan : MonoBehaviour
{
    public bool targetNum;
    private bool enter_flag=false;
    void Update()
    {
        if(!enter_flag && kanji.sence_control.loaded_flag)
        {
            enter_flag=true;
            if(kanji.settings.moveable_scroll_flag!=targetNum)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
