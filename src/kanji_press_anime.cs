/*
 * Runs the kanji keyboard and the composition row. Start loads saved progress from a JSON file
 * into the static state of kanji.dictionary_unicode and builds one clickable text object per
 * non-empty slot of the active page. Every key or on-screen press goes through button_click, which
 * raises the static onButtonClickEvent, tries to merge the pressed kanji with the environment
 * kanji or the tail of m_queue, and sets need_refresh_flag. Update then rebuilds the row of small
 * kanji, masks and grid cells from the queue, while FixedUpdate counts cooldowns down and empties
 * the row once more than 100 fixed steps have passed since the last refresh. Merge results that
 * have a cooldown entry also start a world effect in kanji_other_real_reaction.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class kanji_press_anime : MonoBehaviour
{
    /// <summary>
    /// The first three lists hold the objects currently drawn for the composition row;
    /// ui_kanji_list holds the keyboard objects.
    /// </summary>
    private List<GameObject> kanji_list = new List<GameObject>();
    private List<GameObject> tianzige_list = new List<GameObject>();
    private List<GameObject> mask_list = new List<GameObject>();
    private List<GameObject> ui_kanji_list = new List<GameObject>();

    /// <summary>
    /// Anchored positions of the row slots, one per queue entry, recomputed by update_position_list
    /// before each rebuild.
    /// </summary>
    private List<Vector2> position_list = new List<Vector2>();
    private kanji.Queue_2direction m_queue;
    /// <summary>
    /// Fixed steps counted since the last refresh while kanji_exist_flag is set; above 100 the row
    /// is cleared.
    /// </summary>
    private int counter;
    private bool kanji_exist_flag;
    private bool need_refresh_flag;
    private bool start_flag;
    /// <summary>
    /// Active keyboard page, 1 or 2; redraw_uiKanji compares against it to skip redundant page
    /// switches.
    /// </summary>
    private int page_num = 1;
    private Vector2 mean_point;
    public GameObject m_tianzige;
    public GameObject m_mask;
    public GameObject m_kanji;
    public GameObject m_kanji_small;
    public GameObject m_player;
    public GameObject fire_box_object;
    public GameObject wings_object;
    public int max_num = 8;
    /// <summary>
    /// Horizontal spacing between row slots, in anchored-position units.
    /// </summary>
    public int a_step = 100;
    public Transform parent;

    /// <summary>
    /// First character of the active scene name, appended to the ice and plank prefab paths.
    /// </summary>
    private string sence_name;

    public delegate void ButtonClickEvent(char button_char);
    /// <summary>
    /// Static, so every subscribed kanji_pull and kanji_push in the scene receives each press with
    /// the pressed slot char.
    /// </summary>
    public static event ButtonClickEvent onButtonClickEvent;

    /// <summary>
    /// Two click clips; each press plays one chosen at random.
    /// </summary>
    private AudioClip[] sound = new AudioClip[2];
    private AudioSource[] soundAudioSource = new AudioSource[2];

    camera m_camera_code;

    //mono begin
    // Start is called before the first frame update
    void Start()
    {
        // Loading first means the page dictionaries already hold saved values when the keyboard is
        // built.
        LoadData();
        m_camera_code = GameObject.Find("Main Camera").GetComponent<camera>();
        page_num = 1;
        kanji.dictionary_unicode.ui_dic = kanji.dictionary_unicode.ui_page1_dic;
        m_queue = new kanji.Queue_2direction(this.max_num);
        // Row centre: half the screen width and a seventh-ish of the height, for example 1920x1080
        // gives (960, 150).
        mean_point = new Vector2(Screen.width / 2, Screen.height / 7.2f);

        // Only the first character of the scene name is kept.
        sence_name = SceneManager.GetActiveScene().name[0].ToString()??"";

        // Passing 0 never matches page_num and is neither 1 nor 2, so this only rebuilds the
        // current page.
        redraw_uiKanji(0);

        for (int i = 0; i < 2; i++)
        {
            // Loads Sounds/click0 and Sounds/click1, each with its own non-autoplaying source so
            // they can overlap.
            sound[i] = Resources.Load<AudioClip>("Sounds/click" + System.Convert.ToString(i));
            soundAudioSource[i] = gameObject.AddComponent<AudioSource>();
            soundAudioSource[i].clip = sound[i];
            soundAudioSource[i].playOnAwake = false;
        }

        // Set last so OnEnable, which runs before Start, skips its redraw on the first enable.
        start_flag = true;
    }
    private void LoadData()
    {
        // With no save file, the static lists and page dictionaries keep whatever values they
        // already have.
        if (System.IO.File.Exists(kanji.sence_control.save_file_name))
        {
            //读取数据
            StreamReader sr = new StreamReader(kanji.sence_control.save_file_name);
            string s = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            //保存数据转化
            kanji.save_data m_save_data = JsonUtility.FromJson<kanji.save_data>(s);

            // GetRange(0, Count) yields a new list, so the static field does not share the
            // deserialized list.
            kanji.sence_control.enterable_list = m_save_data.enterable_list.GetRange(0, m_save_data.enterable_list.Count);
            kanji.sence_control.newest_session = m_save_data.newest_session;
            kanji.sence_control.newest_chapter = m_save_data.newest_chapter;
            kanji.sence_control.stage_in_the_session = m_save_data.stage_in_the_session;

            // Two separate copies are taken so picked_kanji_list can change during play while
            // original_picked_kanji_list keeps the loaded state.
            kanji.dictionary_unicode.picked_kanji_list = m_save_data.picked_kanji_list.GetRange(0, m_save_data.picked_kanji_list.Count);
            kanji.dictionary_unicode.original_picked_kanji_list = m_save_data.picked_kanji_list.GetRange(0, m_save_data.picked_kanji_list.Count);

            //page1
            kanji.dictionary_unicode.ui_page1_dic['U'] = m_save_data.U1;
            kanji.dictionary_unicode.ui_page1_dic['I'] = m_save_data.I1;
            kanji.dictionary_unicode.ui_page1_dic['O'] = m_save_data.O1;
            kanji.dictionary_unicode.ui_page1_dic['J'] = m_save_data.J1;
            kanji.dictionary_unicode.ui_page1_dic['K'] = m_save_data.K1;
            kanji.dictionary_unicode.ui_page1_dic['L'] = m_save_data.L1;

            //page2
            kanji.dictionary_unicode.ui_page2_dic['U'] = m_save_data.U2;
            kanji.dictionary_unicode.ui_page2_dic['I'] = m_save_data.I2;
            kanji.dictionary_unicode.ui_page2_dic['O'] = m_save_data.O2;
            kanji.dictionary_unicode.ui_page2_dic['J'] = m_save_data.J2;
            kanji.dictionary_unicode.ui_page2_dic['K'] = m_save_data.K2;
            kanji.dictionary_unicode.ui_page2_dic['L'] = m_save_data.L2;

            // Page 1 becomes active again after its values are reloaded.
            kanji.dictionary_unicode.ui_dic = kanji.dictionary_unicode.ui_page1_dic;
        }
    }

    /// <summary>
    /// Registers a keyboard object so the next redraw destroys it along with the rest.
    /// </summary>
    public void add_to_uiKanjiList(GameObject kanji_obj)
    {
        this.ui_kanji_list.Add(kanji_obj);
    }

    /// <summary>
    /// Delegates to click_button.ForceDestroy on each keyboard object still alive; the list itself
    /// is left as is.
    /// </summary>
    public void ForceDestroy()
    {
        foreach (var m_kanji_obj in ui_kanji_list)
        {
            if (m_kanji_obj != null)
            {
                m_kanji_obj.GetComponent<click_button>().ForceDestroy();
            }
        }
    }

    /// <summary>
    /// ix equal to page_num returns at once; 1 or 2 switches the active page dictionary; any other
    /// value, such as 0, just rebuilds the current page.
    /// </summary>
    public void redraw_uiKanji(int ix)
    {
        if (ix == page_num)
        {
            return;
        }
        if (ix == 1 || ix == 2)
        {
            page_num = ix;
            if (ix == 1)
            {
                kanji.dictionary_unicode.ui_dic = kanji.dictionary_unicode.ui_page1_dic;
            }
            else
            {
                kanji.dictionary_unicode.ui_dic = kanji.dictionary_unicode.ui_page2_dic;
            }
        }//ix==0 指的是刷新

        // All keyboard objects are destroyed before rebuilding, so each slot ends up with at most
        // one object.
        foreach (GameObject obj in this.ui_kanji_list)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        this.ui_kanji_list.Clear();

        //重建Kanji
        foreach (char m_button_char in kanji.dictionary_unicode.ui_char)
        {
            // A slot value of 0 or less means the slot is empty and gets no object.
            if (kanji.dictionary_unicode.ui_dic[m_button_char] > 0)
            {
                //刷新
                GameObject m_kanji_obj = Instantiate(m_kanji, Vector2.zero, Quaternion.identity, this.parent);
                m_kanji_obj.GetComponent<Text>().text = kanji.dictionary_unicode.int_to_string_dic[kanji.dictionary_unicode.ui_dic[m_button_char]];
                m_kanji_obj.GetComponent<RectTransform>().anchoredPosition = kanji.dictionary_unicode.GetKanjiPosition(m_button_char);
                //关联click_button
                m_kanji_obj.AddComponent<click_button>();
                m_kanji_obj.GetComponent<click_button>().button_char = m_button_char;
                m_kanji_obj.GetComponent<click_button>().kanji_press_control = this.gameObject;

                this.ui_kanji_list.Add(m_kanji_obj);
            }
        }

    }

    /// <summary>
    /// Rebuilds the keyboard whenever this object is re-enabled after its first Start.
    /// </summary>
    private void OnEnable()
    {
        if (start_flag)//防止初次开启
        {
            redraw_uiKanji(0);
        }
    }

    void FixedUpdate()
    {
        //掩码部分
        int[] temp_keys_list = new int[kanji.dictionary_unicode.mask_left_time_dic.Keys.Count];
        kanji.dictionary_unicode.mask_left_time_dic.Keys.CopyTo(temp_keys_list, 0);

        for (int i = 0; i < temp_keys_list.Length; i++)
        {
            // A positive remaining time drops by that kanji's step each fixed step; once it is at
            // or below zero the entry is removed on the following step. Starting from 1, a step of
            // 0.01 takes 100 steps to reach 0.
            if (kanji.dictionary_unicode.mask_left_time_dic[temp_keys_list[i]] > 0)
            {
                kanji.dictionary_unicode.mask_left_time_dic[temp_keys_list[i]] -= kanji.dictionary_unicode.Get_mask_every_minus_time_dic(temp_keys_list[i]);
            }
            else
            {
                kanji.dictionary_unicode.mask_left_time_dic.Remove(temp_keys_list[i]);
            }
        }

        //清屏部分
        if (kanji_exist_flag)
        {
            counter += 1;
        }
        // Counter resets on each refresh, so the row survives until about 100 fixed steps pass
        // with no press.
        if (counter > 100)
        {
            kanji_exist_flag = false;
            counter = 0;

            foreach (GameObject obj in kanji_list)
            {
                Destroy(obj);
            }
            foreach (GameObject obj in tianzige_list)
            {
                Destroy(obj);
            }
            foreach (GameObject obj in mask_list)
            {
                Destroy(obj);
            }
            kanji_list.Clear();
            tianzige_list.Clear();
            mask_list.Clear();
            // The queue is emptied together with the row, so the next press starts a new
            // composition.
            m_queue.Clear();
        }
    }

    /// <summary>
    /// Centres m_queue.Length() slots on mean_point, a_step apart. With a_step 100 and 4 entries
    /// the start moves left by (4/2 - 1) * 100 + 50 = 150, giving offsets -150, -50, 50, 150; with
    /// 3 entries it moves left by 100, giving -100, 0, 100.
    /// </summary>
    private void update_position_list()
    {
        position_list.Clear();
        Vector2 temp_point = mean_point;
        if (m_queue.Length() % 2 == 0)
        {
            temp_point.x -= (m_queue.Length() / 2 - 1) * a_step + a_step / 2;
        }
        else
        {
            temp_point.x -= ((m_queue.Length() - 1) / 2) * a_step;
        }

        for (int i = 0; i < m_queue.Length(); i++)
        {
            position_list.Add(temp_point);
            temp_point.x += a_step;
        }
    }

    void Update()
    {
        //检测按键部分
        foreach (KeyValuePair<char, KeyCode> i in kanji.dictionary_unicode.char_to_keyCode_dic)
        {
            // Every mapped key pressed this frame is handled, so two keys in one frame give two
            // button_click calls.
            if (Input.GetKeyDown(i.Value))
            {
                button_click(i.Key);
            }
        }

        // The row is rebuilt here, once per frame, no matter how many presses set the flag.
        if (need_refresh_flag)
        {
            //刷新
            need_refresh_flag = false;

            // Restarts the clearing countdown in FixedUpdate.
            counter = 0;

            foreach (GameObject obj in kanji_list)
            {
                Destroy(obj);
            }
            foreach (GameObject obj in tianzige_list)
            {
                Destroy(obj);
            }
            foreach (GameObject obj in mask_list)
            {
                Destroy(obj);
            }
            kanji_list.Clear();
            tianzige_list.Clear();
            mask_list.Clear();

            update_position_list();

            //重建kanji和mask和tianzige
            for (int i = 0; i < m_queue.Length(); i++)
            {
                int my_kanji_num = m_queue.Read(i);

                // Entries of 0 or less get only a grid cell, with no kanji text.
                if (my_kanji_num > 0)
                {
                    GameObject temp_kanji = Instantiate(m_kanji_small, position_list[i], Quaternion.identity, this.parent);
                    temp_kanji.GetComponent<Text>().text = kanji.dictionary_unicode.int_to_string_dic[my_kanji_num];

                    kanji_list.Add(temp_kanji);

                    // A mask is shown only while the kanji still has a cooldown entry; mask_code
                    // then follows that entry.
                    if (kanji.dictionary_unicode.mask_left_time_dic.ContainsKey(my_kanji_num))
                    {
                        GameObject temp_mask = Instantiate(m_mask, position_list[i], Quaternion.identity, this.parent);
                        temp_mask.AddComponent<mask_code>();
                        temp_mask.GetComponent<mask_code>().myStart(my_kanji_num);
                        mask_list.Add(temp_mask);
                    }
                }

                // Each slot gets a grid cell, filled or not.
                GameObject temp_tianzige = Instantiate(m_tianzige, position_list[i], Quaternion.identity, this.parent);
                tianzige_list.Add(temp_tianzige);
            }
        }
    }//mono end

    //按键处理核心方法
    public void button_click(char m_button_char)
    {
        // The event is raised, and a click sound played, only when at least one listener is
        // subscribed; listeners run before late_environment_kanji is read below.
        if (onButtonClickEvent != null)
        {
            onButtonClickEvent(m_button_char);

            soundAudioSource[Random.Range(0, 2)].Play();
        }

        bool environment_merged_flag = false;

        // A non-zero environment kanji is set by a kanji_pull or kanji_push while the player is
        // inside its trigger.
        if (kanji.dictionary_unicode.late_environment_kanji > 0)
        {
            int new_kanji = kanji.dictionary_unicode.get_kanji(kanji.dictionary_unicode.late_environment_kanji, kanji.dictionary_unicode.ui_dic[m_button_char]);

            if (new_kanji > 0)
            {
                environment_merged_flag = true;

                kanji_other_real_reaction(new_kanji);

                // If the queue tail is already the environment kanji, it is replaced by the
                // result; otherwise the result is appended.
                if (m_queue.ReadLast() == kanji.dictionary_unicode.late_environment_kanji)
                {
                    m_queue.Dequeue2();
                    m_queue.Enqueue(new_kanji);
                }
                else
                {
                    m_queue.Enqueue(new_kanji);
                }
            }
        }

        if (!environment_merged_flag)
        {
            //队列最后再插入一个ui_kanji
            int new_kanji = kanji.dictionary_unicode.get_kanji(m_queue.ReadLast(), m_queue.ReadSecondLast(), kanji.dictionary_unicode.ui_dic[m_button_char]);
            if (new_kanji > 0)
            {
                kanji_other_real_reaction(new_kanji);

                m_queue.Dequeue2();
                m_queue.Dequeue2();
                m_queue.Enqueue(new_kanji);
            }
            else
            {
                new_kanji = kanji.dictionary_unicode.get_kanji(m_queue.ReadLast(), kanji.dictionary_unicode.ui_dic[m_button_char]);
                if (new_kanji > 0)
                {
                    kanji_other_real_reaction(new_kanji);

                    m_queue.Dequeue2();
                    m_queue.Enqueue(new_kanji);
                }
                else if (kanji.dictionary_unicode.ui_dic[m_button_char] > 0)
                {
                    // No merge: a non-empty slot is appended as is; an empty slot leaves the queue
                    // unchanged but the row is still refreshed.
                    m_queue.Enqueue(kanji.dictionary_unicode.ui_dic[m_button_char]);
                }
            }
        }

        // Set after every press, so each press redraws the row and restarts the clearing timer.
        need_refresh_flag = true;
        kanji_exist_flag = true;
    }

    /// <summary>
    /// Kanji with no entry in mask_every_minus_time_dic have no effect. An effect fires only when
    /// no cooldown is running (entry missing or at or below zero); the cooldown is then set to 1
    /// and FixedUpdate counts it down, so repeats during cooldown do nothing. The cooldown is set
    /// even for kanji that match no branch below.
    /// </summary>
    public void kanji_other_real_reaction(int ix)//这里是kanji_unicode_int
    {
        if (!kanji.dictionary_unicode.mask_every_minus_time_dic.ContainsKey(ix))
        {
            return;
        }

        bool kaola_flag = false;

        if (!kanji.dictionary_unicode.mask_left_time_dic.ContainsKey(ix))
        {
            kanji.dictionary_unicode.mask_left_time_dic.Add(ix, 1);
            kaola_flag = true;
        }
        else if (kanji.dictionary_unicode.mask_left_time_dic[ix] <= 0)
        {
            kanji.dictionary_unicode.mask_left_time_dic[ix] = 1;
            kaola_flag = true;
        }

        if (kaola_flag)
        {
            if (ix == 20912)//冰
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/ice" + sence_name));
                // Spawned ahead of the player by a tenth of its horizontal velocity, for example 2
                // units at velocity 20, then pushed right.
                m_prefab.transform.position = m_player.transform.position + new Vector3(m_player.GetComponent<Rigidbody2D>().velocity.x / 10f, 0f, 0f);
                m_prefab.GetComponent<Rigidbody2D>().AddForce(new Vector2(50f, 0f));
                return;
            }
            else if (ix == 26495)//板
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/plank" + sence_name));
                m_prefab.transform.position = m_player.transform.position;
                m_prefab.GetComponent<Rigidbody2D>().AddForce(new Vector2(50f, 0f));
                return;
            }
            else if (ix == 26519)//林
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/lin"));
                m_prefab.transform.position = m_player.transform.position + new Vector3(0, 2.5f, 0);
                m_prefab.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 10f));
                return;
            }
            else if (ix == 26862)//森
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/sen"));
                m_prefab.transform.position = m_player.transform.position + new Vector3(0, 2.5f, 0);
                m_prefab.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 10f));
                return;
            }
            else if (ix == 28814)//炎
            {
                this.fire_box_object.GetComponent<fire_box_code>().my_enable1();
                return;
            }
            else if (ix == 28977)//焱
            {
                this.fire_box_object.GetComponent<fire_box_code>().my_enable2();
                return;
            }
            else if (ix == 32701)//羽
            {
                // Wings are started only when not already active in the hierarchy.
                if (!this.wings_object.activeInHierarchy)
                {
                    this.wings_object.SetActive(true );
                    this.wings_object.GetComponent<wings_code>().my_start();
                }
                else
                {
                    return;
                }
                return;
            }
            else if (ix == 32724)//翔
            {
                // With wings already active the player gets pull_up(700); otherwise the wings are
                // started and the player gets pull_up(500).
                if (this.wings_object.activeInHierarchy)
                {
                    if (m_player.GetComponent<player>() != null)
                    {
                        m_player.GetComponent<player>().pull_up(700);
                    }
                    return;
                }
                else
                {
                    this.wings_object.SetActive(true);
                    this.wings_object.GetComponent<wings_code>().my_start();
                    if (m_player.GetComponent<player>() != null)
                    {
                        m_player.GetComponent<player>().pull_up(500);
                    }
                }
            }
            else if (ix == 38081)//铁
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/Fe"));
                m_prefab.transform.position = m_player.transform.position + new Vector3(m_player.GetComponent<Rigidbody2D>().velocity.x / 10f, 0f, 0f);
                m_prefab.GetComponent<Rigidbody2D>().AddForce(new Vector2(50f, 0f));
                return;
            }
            else if (ix == 27687)//氧
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/O2"));
                m_prefab.transform.position = m_player.transform.position;
                return;
            }
            else if (ix == 27682)//氢
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/H2"));
                m_prefab.transform.position = m_player.transform.position;
                return;
            }
            else if (ix == 28867)//烃
            {
                GameObject m_prefab = (GameObject)Instantiate(Resources.Load("Prefabs/CH"));
                m_prefab.transform.position = m_player.transform.position;
                return;
            }
            else if (ix == 38145)//锁
            {
                // Calls Lock on the camera component found on Main Camera in Start.
                m_camera_code.Lock();
                return;
            }
            else if (ix == 38075)//钻
            {
                m_player.GetComponent<player>().startZuan();
                return;
            }
        }
    }
}
