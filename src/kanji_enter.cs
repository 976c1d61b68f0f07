/*
 * A kanji in the world, turning 5 degrees per second, that the player can change. While an object
 * with a player component is inside its trigger, it publishes its kanji to environment_kanji and
 * late_environment_kanji. A button event combines the pressed character with it; a positive result
 * changes the kanji, moves player and camera, resets the falling-kanji game and starts it two
 * seconds later. After return_time fixed steps the original kanji returns.
 */
using UnityEngine;

public class kanji_enter : MonoBehaviour
{
    // 一些临时字符的计时，0是一开始的，200，是正常恢复的。
    private int counter = -1;

    // 数据1
    private bool trigger_flag;
    private int kanji_unicode;

    // 切换字符声效
    private AudioClip sound;
    private AudioSource soundAudioSource;

    // 本身初始显示字符
    public int original_kanji_unicode;

    // 换到第一个游戏
    public GameObject player_gameobj,m_canv,m_canv_sp,new_target,m_camera;
    
    // 顺便设定字符
    public GameObject m_eluosifangkuai_control;
    
    public int return_time = 200;
    private kanji_eluosifangkuai_control kec;

    // Start is called before the first frame update
    void Start()
    {
        kec = m_eluosifangkuai_control.GetComponent<kanji_eluosifangkuai_control>();
        
        // 一开始生成的字符
        kanji_unicode = original_kanji_unicode;

        // 监听切换事件
        kanji_press_anime.onButtonClickEvent += new kanji_press_anime.ButtonClickEvent(reactionForButtonClickEvent);
        
        // 声音部分的处理
        sound = Resources.Load<AudioClip>("Sounds/merge0");
        // Adds its own AudioSource for the merge0 clip, silent until a successful switch plays it.
        soundAudioSource = gameObject.AddComponent<AudioSource>();
        soundAudioSource.clip = sound;
        soundAudioSource.playOnAwake = false;
        soundAudioSource.volume = 0.3f;
    }

    void OnDestroy()
    {
        // The event is static, so without unsubscribing it would keep calling this handler after
        // the object is destroyed.
        kanji_press_anime.onButtonClickEvent -= reactionForButtonClickEvent;
    }

    // Update is called once per frame
    void Update()
    {
        // 旋转
        transform.Rotate(Vector3.back * Time.deltaTime * 5f);
    }

    void FixedUpdate()
    {
        if (counter >= 0)
        {
            counter++;
        }

        if (counter >= return_time)
        {
            counter = -1;
            kanji_unicode = original_kanji_unicode;
            
            // 若依然在碰撞范围内，恢复
            if (trigger_flag)
            {
                // Only republished if the player is still inside; otherwise the values written on
                // exit stay.
                kanji.dictionary_unicode.environment_kanji = kanji_unicode;
                kanji.dictionary_unicode.late_environment_kanji = kanji_unicode;
            }

            // 更改回原始汉字
            ResetToOriginalKanjiPic();
        }
    }

    // 碰撞事件
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<player>() != null)
        {
            trigger_flag = true;
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            kanji.dictionary_unicode.late_environment_kanji = kanji_unicode;
        }
    }

    // 碰撞结束事件
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.GetComponent<player>() != null)
        {
            trigger_flag = false;
            kanji.dictionary_unicode.environment_kanji = 0;
            kanji.dictionary_unicode.late_environment_kanji = 0;
        }
    }

    // 切换回原始汉字
    void ResetToOriginalKanjiPic()
    {
        gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[original_kanji_unicode];
    }

    void LateUpdateEnvironmentKanji()
    {
        kanji.dictionary_unicode.late_environment_kanji = kanji.dictionary_unicode.environment_kanji;
    }
    
    void LateNewCanva()
    {
        m_canv_sp.SetActive(true);
        kec.new_game();
    }
    
    // 切换事件，触发importEvent执行
    void reactionForButtonClickEvent(char button_char)
    {
        // Button presses are ignored unless the player is inside this trigger.
        if (!trigger_flag) return;
        

        // The pressed character is looked up in ui_dic and combined with this kanji by get_kanji;
        // a result above 0 counts as a valid switch.
        int resultInt = kanji.dictionary_unicode.get_kanji(kanji.dictionary_unicode.ui_dic[button_char], kanji_unicode);

        if (resultInt > 0)
        {
            if (player_gameobj == null)return;
            player_gameobj.GetComponent<Rigidbody2D>().velocity = new Vector3(0.0f,0.0f,0.0f);
            player_gameobj.transform.position = new Vector3(12.5f, -0.5f, 0.0f);
            m_canv.SetActive(false);
            m_camera.GetComponent<camera>().target = new_target.transform;

            // 切换汉字
            gameObject.GetComponent<TextMesh>().text = kanji.dictionary_unicode.int_to_string_dic[resultInt];
            kanji_unicode = resultInt;

            // 别的交互也要设定
            kanji.dictionary_unicode.environment_kanji = kanji_unicode;
            
            
            
            // The board is cleared now, and LateNewCanva, two seconds later, shows m_canv_sp and
            // calls new_game, which spawns onto whatever board is there.
            kec.prepare_for_new_game();
            // late_environment_kanji is copied from environment_kanji 0.01 s later rather than set
            // here.
            Invoke(nameof(LateUpdateEnvironmentKanji), 0.01f);
            Invoke(nameof(LateNewCanva), 2.0f);
            // 切换成功的音效
            soundAudioSource.Play();

            // Starts the timer that FixedUpdate counts toward return_time.
            counter = 1;
        }
    }
}
