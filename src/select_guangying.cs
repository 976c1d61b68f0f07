/*
 * Once the save data has loaded, hides this object unless the renderer-selection flag equals
 * targetNum; the check is made only once.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class select_guangying : MonoBehaviour
{
    public int targetNum;
    private bool enter_flag=false;
    void Update()
    {
        if(!enter_flag && kanji.sence_control.loaded_flag)
        {
            enter_flag=true;
            if(kanji.settings.no_xiaomi_huawei_flag!=targetNum)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
