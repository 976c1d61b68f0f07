/*
 * Holds static, process-wide game state shared across scene loads: spawn positions keyed by stage
 * names such as "1-1", starting light levels, chapter and session progress counters, start points
 * for sub-stages keyed by three-digit numbers, the list of enterable stages, and the save and
 * settings file paths. Every field is public, static and mutable, so any script can change these
 * values and they persist between scene changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace kanji
{
public static class sence_control
{  
    //ゲーム開始一回目のロード以外は繋いだシーン名のポジションを正とする
    public static bool be_entrance_flag = true;

    //ゲーム開始ロード時に使用するmap上のposition定数
    public static Dictionary<string, Vector2> exit_position_dic = new Dictionary<string, Vector2>()
    {
        //登場順に
        {"1-1",new Vector2(14f, 4.19f) },
        {"1-2", new Vector2(40.21f, -10.69f) },
        {"1-3",new Vector2(5f, 0f) },
        {"1-4",new Vector2(+64.66f, 19f) }, 
        {"1-5",new Vector2(-17.5f, +3f) },


        {"2-1",new Vector2(-54.8916f, -6f) }, 
        {"2-2",new Vector2(-67f, +3f) },
        {"2-3",new Vector2(-68.5f, +3f) },
        {"2-4",new Vector2(-49.19f , -6) },
        
       
    };

    /// <summary>
    /// The keys differ from those of exit_position_dic: "1-0" and "2-5" appear only here. Indexing
    /// either dictionary with a missing name throws KeyNotFoundException.
    /// </summary>
    public static Dictionary < string, float> initial_light_float = new Dictionary<string, float>()
    {
        {"1-0",0.7f},
        {"1-1",0.7f },
        {"1-2",0.7f },
        {"1-3",0.7f },
        {"1-4",0.7f },
        {"1-5",0.7f},
        {"2-1",0.6f },
        {"2-2",0.6f },
        {"2-3",0.6f },
        {"2-4",0.6f },
        {"2-5",0.6f },
  
    };
    //最初のセーブポジション

    //stage_is_clearでnewestを参照するから初期値は必要
    public static int newest_chapter = 1;//{1~2:1 3~4:2}
    public static int newest_session = 1;//{1,3:1, 2,4:2}
    public static int stage_in_the_session = 0;
    public static int stage_in_the_old_session = 0;

    /// <summary>
    /// Each key packs single digits as chapter*100 + session*10 + stage, e.g. 133 is chapter 1,
    /// session 3, stage 3, which gives (-26, 3). This scheme holds only while every part stays
    /// below 10.
    /// </summary>
    public static Dictionary<int, Vector2> sub_position_dic = new Dictionary<int, Vector2>()
    {
        //{2つ目chter_session_stageの数字, 出発点の座標}

        {121,new Vector2(2.5f,+4) },
        {122, new Vector2(-6.6f,+4)},

        {131,new Vector2(-30f,-10) },
        {132,new Vector2(-39f,-11) },
        {133,new Vector2(-26f,3f) },
        {134,new Vector2(-10.73f,-0.697f) },

        {141, new Vector2(51f,8.5f) },


        {211,new Vector2(-14f,-3) },
        {212 ,new Vector2(-48f,3f) },
        {213,new Vector2(-80.63f,3f)},
        {214  ,new Vector2(-88f,-11f)},

        {231, new Vector2(0.5f,-12) },
        {232, new Vector2(-2.66f,-9) },
        {233, new Vector2(-64,-15.0f) },
        {234,new Vector2(-89.21f,-0.650f) },

        {241,new Vector2(-80f,5f) },
        {242, new Vector2(-69.555f,-2.3400f) },
        {243, new Vector2(-65.43f,-2.65f) },
        {244, new Vector2(-58.68f,3f) },
    };

    /// <summary>
    /// A List allows duplicate entries, so a stage name can appear more than once here.
    /// </summary>
    public static List<string> enterable_list = new List<string>()
    {
        //1-1までは入れる
        "1-1",
        "1-0",
        
    };

    /// <summary>
    /// Both save paths are built from persistentDataPath when the class is first initialized.
    /// </summary>
    public static string old_save_file_name = Application.persistentDataPath + "/Project_asusion.json";
    public static string save_file_name = Application.persistentDataPath + "/Project_asusion_v2.json";

    public static string setting_file_name =  Application.persistentDataPath + "/Project_settings_v2.json";

    public static bool loaded_flag = false;
}
}
