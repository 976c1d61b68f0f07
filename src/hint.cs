/*
 * Waits until the save data has loaded, then destroys this object if stage 1-2 is enterable;
 * otherwise the object stays and the check is not made again.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class hint : MonoBehaviour
{
    private bool enter_flag=false;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void Update()
    {
        if(!enter_flag && kanji.sence_control.loaded_flag)
        {
            if(kanji.sence_control.enterable_list.FindIndex(x=>x=="1-2")>=0)
            {
                Destroy(gameObject);
            }
            else
            {
                enter_flag=true;
            }
        }
    }
}
