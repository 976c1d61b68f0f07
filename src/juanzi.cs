/*
 * Holds five answers, all false at start and after reset. check returns true only when every one
 * is true, and in that case also calls kanji.write_save_file.recover_2_3_file.
 */
using Common.EventBus;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class juanzi : MonoBehaviour
{
    private List<bool> custom_daan = new(){false,false,false,false,false};
    public void reset()
    {
        custom_daan = new(){false,false,false,false,false};
    }

    public void set(int ti_num, bool ti_bool)
    {
        // ti_num must be 0 to 4, or the list indexer throws.
        custom_daan[ti_num]=ti_bool;
    }

    public bool check()
    {
        for(int i=0; i<custom_daan.Count; i++)
        {
            if(!custom_daan[i])
            {
                return false;
            }
        }
        Debug.Log("pass!");

        //解除密码
        kanji.write_save_file.recover_2_3_file();

        return true;
    }
}
