/*
 * Loads settings and progress at start, then sets kanji.sence_control.loaded_flag, which other
 * scripts wait for before reading progress. Settings come from the settings file; when it is
 * missing, the renderer-selection flag is chosen from the graphics vendor. Progress comes from the
 * older save format if present, which is converted into the current save file and deleted, or else
 * from the current save file. With neither, the shared state is left as it was.
 */
using Common.EventBus;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class load_saved_data : MonoBehaviour
{
    void Start()
    {
        if(File.Exists(kanji.sence_control.setting_file_name))
        {
            StreamReader f=new(kanji.sence_control.setting_file_name);
            string hs=f.ReadToEnd();
            f.Close();
            f.Dispose();
            var sds=JsonUtility.FromJson<kanji.setting_save_data>(hs);
            kanji.settings.no_xiaomi_huawei_flag=sds.no_xiaomi_huawei_flag;
            kanji.settings.moveable_scroll_flag=sds.moveable_scroll_flag;
        }
        else
        {
            // An ARM GPU gets value 2, the OnRenderImage renderer; any other vendor gets 1, the
            // command-buffer renderer.
            if(SystemInfo.graphicsDeviceVendor=="ARM")
            {
                kanji.settings.no_xiaomi_huawei_flag=2;
            }
            else
            {
                kanji.settings.no_xiaomi_huawei_flag=1;
            }
        }
        


        //存档读取, 使用old_save转存常规存档基本等价于使用常规save
        if(File.Exists(kanji.sence_control.old_save_file_name))
        {
            StreamReader f=new(kanji.sence_control.old_save_file_name);
            string hs=f.ReadToEnd();
            f.Close();
            f.Dispose();
            var sds=JsonUtility.FromJson<kanji.old_save_data>(hs);
            // GetRange over the whole list makes a copy, so the shared lists alias neither the
            // loaded data nor each other.
            kanji.sence_control.enterable_list=sds.enterable_list.GetRange(0, sds.enterable_list.Count);
            kanji.dictionary_unicode.picked_kanji_list=sds.picked_kanji_list.GetRange(0,sds.picked_kanji_list.Count);
            // original_picked_kanji_list keeps a separate copy that later resets restore
            // picked_kanji_list from.
            kanji.dictionary_unicode.original_picked_kanji_list=sds.picked_kanji_list.GetRange(0,sds.picked_kanji_list.Count);
            kanji.dictionary_unicode.ui_page1_dic['U']=sds.U;
            kanji.dictionary_unicode.ui_page1_dic['I']=sds.I;
            kanji.dictionary_unicode.ui_page1_dic['O']=sds.O;
            kanji.dictionary_unicode.ui_page1_dic['J']=sds.J;
            kanji.dictionary_unicode.ui_page1_dic['K']=sds.K;
            kanji.dictionary_unicode.ui_page1_dic['L']=sds.L;
            // The older format has only page 1 keys, and ui_dic is set to the page 1 dictionary
            // itself, not a copy.
            kanji.dictionary_unicode.ui_dic=kanji.dictionary_unicode.ui_page1_dic;
            // The old file is deleted before the new one is written, so the next start reads the
            // current format.
            File.Delete(kanji.sence_control.old_save_file_name);

            //写入存档
            kanji.write_save_file.do_write_file();
            
        }
        else if(File.Exists(kanji.sence_control.save_file_name))
        {
            StreamReader f=new(kanji.sence_control.save_file_name);
            string hs=f.ReadToEnd();
            f.Close();
            f.Dispose();
            var sds=JsonUtility.FromJson<kanji.save_data>(hs);
            kanji.sence_control.enterable_list=sds.enterable_list.GetRange(0, sds.enterable_list.Count);
            // The current format also restores chapter, session and stage position, and page 2
            // keys.
            kanji.sence_control.newest_session=sds.newest_session;
            kanji.sence_control.newest_chapter=sds.newest_chapter;
            kanji.sence_control.stage_in_the_session=sds.stage_in_the_session;
            kanji.dictionary_unicode.picked_kanji_list=sds.picked_kanji_list.GetRange(0,sds.picked_kanji_list.Count);
            kanji.dictionary_unicode.original_picked_kanji_list=sds.picked_kanji_list.GetRange(0,sds.picked_kanji_list.Count);
            kanji.dictionary_unicode.ui_page1_dic['U']=sds.U1;
            kanji.dictionary_unicode.ui_page1_dic['I']=sds.I1;
            kanji.dictionary_unicode.ui_page1_dic['O']=sds.O1;
            kanji.dictionary_unicode.ui_page1_dic['J']=sds.J1;
            kanji.dictionary_unicode.ui_page1_dic['K']=sds.K1;
            kanji.dictionary_unicode.ui_page1_dic['L']=sds.L1;
            kanji.dictionary_unicode.ui_page2_dic['U']=sds.U2;
            kanji.dictionary_unicode.ui_page2_dic['I']=sds.I2;
            kanji.dictionary_unicode.ui_page2_dic['O']=sds.O2;
            kanji.dictionary_unicode.ui_page2_dic['J']=sds.J2;
            kanji.dictionary_unicode.ui_page2_dic['K']=sds.K2;
            kanji.dictionary_unicode.ui_page2_dic['L']=sds.L2;
            kanji.dictionary_unicode.ui_dic=kanji.dictionary_unicode.ui_page1_dic;
        }
        kanji.sence_control.loaded_flag=true;
    }
}
