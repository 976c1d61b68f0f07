/*
 * Runs the character-combining row and the xueliang bar. Mapped key presses go through
 * button_click, which first tries merging the pressed slot with late_environment_kanji, then with
 * the last two queued codes, then with the last one, and otherwise queues the slot's own code.
 * Each successful result also passes through kanji_other_real_reaction, which spawns or enables an
 * effect for codes whose cooldown has run out. button_click empties the slot and sets
 * need_refresh_flag, so Update rebuilds the row of characters, frames and cooldown masks from
 * m_queue. FixedUpdate ticks cooldowns, spawns a dajia every 101 steps and clears the row 201
 * steps after the last rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class kanji_press_anime25 : MonoBehaviour
{

    /// <summary>
    /// Capacity handed to Queue_2direction when Start creates m_queue.
    /// </summary>
    public int max_num = 8;

    /// <summary>
    /// mean_point is the centre of the row and a_step the horizontal gap between neighbouring
    /// positions; see update_position_list.
    /// </summary>
    Vector2 mean_point;
    public int a_step = 100;

    public GameObject m_tianzige;
    public GameObject m_mask;
    public GameObject m_kanji;
    public GameObject m_kanji_small;
    public GameObject m_player;
    public GameObject fire_box_object;
    public GameObject wings_object;
    public Transform parent;

    kanji.Queue_2direction m_queue;

    List<GameObject> kanji_list = new List<GameObject>();
    List<GameObject> tianzige_list = new List<GameObject>();
    List<GameObject> mask_list = new List<GameObject>();
    /// <summary>
    /// Slot letter to the UI text currently shown for it; add_to_uiKanjiList fills it and
    /// button_click destroys the entry's object after use.
    /// </summary>
    Dictionary<char, GameObject> ui_kanji_dic = new Dictionary<char, GameObject>
    {
        {'U',null},
        {'I',null},
        {'O',null },
        {'J',null },
        {'K',null },
        {'L',null }
    };

    List<Vector2> position_list = new List<Vector2>();


    public GameObject xuetiao;
    public GameObject xuetiaoguodu;
    private UnityEngine.UI.Image xuetiao_green;
    private UnityEngine.UI.Image xuetiao_red;

    AudioClip[] sound = new AudioClip[2];
    AudioSource[] soundAudioSource = new AudioSource[2];

    camera m_camera_code;
    /// <summary>
    /// Both bars use xueliang / 1000 as their fill, so 1000 is a full bar.
    /// </summary>
    int xueliang=1000;
    // 在这里协定大家的名称
    int dajia_count = 0;
    /// <summary>
    /// Set whenever xueliang changes; FixedUpdate then moves xuetiao_red toward the new fill and
    /// clears it.
    /// </summary>
    bool update_xueliang_flag = false;
    /// <summary>
    /// Each name completes the prefab path Prefabs/dajia_&lt;name&gt; in random_new_dajia, so a new
    /// entry needs a matching prefab.
    /// </summary>
    List<string> dajia_string = new List<string> {
        "Fe","ice","fire","mu"
    };
    void end_dajia()
    {

    }
    /// <summary>
    /// Subtracts from health before the check, so zero or negative damage still changes xueliang but
    /// skips the bar update.
    /// </summary>
    public void player_diaoxue(int damage)
    {
        xueliang -= damage;
        if(damage<=0)
        {
            end_dajia();
            return;
        }
        // Example: xueliang 1000 and damage 300 leave 700, fill 0.7 and the third colour; another
        // 300 leaves 400 and the second colour.
        xuetiao_green.fillAmount = xueliang / 1000f;
        if (xueliang < 250)
        {
            xuetiao_green.color = new Color(1, 0, 0, 0.5f);
        }
        else if (xueliang < 500)
        {
            xuetiao_green.color = new Color(0.7f, 0.63f, 0, 0.5f);
        }
        else
        {
            xuetiao_green.color = new Color(0, 0.645f, 0.71f, 0.5f);
        }
        
        // FixedUpdate shrinks xuetiao_red by 0.002 per step until it reaches the new fill, giving
        // a trailing bar.
        update_xueliang_flag = true;
    }

    public void player_jiaxue(int heal)
    {
        xueliang += heal;
        // Same thresholds as player_diaoxue, but the colour is chosen before the fill is set.
        if (xueliang < 250)
        {
            xuetiao_green.color = new Color(1, 0, 0, 0.5f);
        }
        else if (xueliang < 500)
        {
            xuetiao_green.color = new Color(0.7f, 0.63f, 0, 0.5f);
        }
        else
        {
            xuetiao_green.color = new Color(0, 0.645f, 0.71f, 0.5f);
        }
        xuetiao_green.fillAmount = xueliang / 1000f;
        // If the new fill is above xuetiao_red, FixedUpdate raises xuetiao_red to it on the next
        // step instead of animating.
        update_xueliang_flag = true;
    }

    public void add_to_uiKanjiList(GameObject kanji_obj,char c)
    {
        ui_kanji_dic[c]=kanji_obj;
    }

    void random_new_dajia()
    {
        // The integer form of Random.Range excludes the upper bound, so the index always falls
        // inside dajia_string.
        int dajia_index=Random.Range(0, dajia_string.Count);
        GameObject obj=(GameObject)Instantiate(Resources.Load("Prefabs/dajia_"+dajia_string[dajia_index]));
        obj.transform.position = new Vector3(-9.49f, 5.38f, 0f);
        // kanji_text, parent and kanji_press_control are what xuetiao_controler.myDestroy hands to
        // the pickup it drops.
        obj.GetComponent<xuetiao_controler>().kanji_text = m_kanji;
        obj.GetComponent<xuetiao_controler>().parent = transform.parent;
        obj.GetComponent<xuetiao_controler>().kanji_press_control = gameObject;
        obj.GetComponent<xuetiao_controler>().player = m_player;
    }

    // Start is called before the first frame update
    void Start()
    {
        xuetiao_green = xuetiao.GetComponent<UnityEngine.UI.Image>();
        xuetiao_red= xuetiaoguodu.GetComponent<UnityEngine.UI.Image>();
        m_camera_code = GameObject.Find("Main Camera").GetComponent<camera>();
        m_queue = new kanji.Queue_2direction(max_num);
        // Screen.width / 2 is integer division, so on an odd width the centre is rounded down.
        mean_point = new Vector2(Screen.width / 2, Screen.height / 7.2f);
        for (int i=0;i<2;i++)
        {
            // Loads Sounds/click0 and Sounds/click1; button_click plays one of them at random.
            sound[i] = Resources.Load<AudioClip>("Sounds/click" + System.Convert.ToString(i));
            soundAudioSource[i] = gameObject.AddComponent<AudioSource>();
            soundAudioSource[i].clip = sound[i];
            soundAudioSource[i].playOnAwake = false;
        }
        start_flag = true;
    }


    public void kanji_other_real_reaction(int x)
    {
        // Only codes with an entry in mask_every_minus_time_dic25 can trigger an effect.
        if (!kanji.dictionary_unicode.mask_every_minus_time_dic25.ContainsKey(x)) return;
        bool affect_flag = false;
        // A code fires when it has no cooldown entry or its entry is at or below 0; firing sets
        // the entry to 1. FixedUpdate takes 0.1 off per step and removes the entry once it is no
        // longer positive, so a code can fire again after roughly ten steps.
        if (kanji.dictionary_unicode.mask_left_time_dic25.ContainsKey(x) == false)
        {
            kanji.dictionary_unicode.mask_left_time_dic25.Add(x, 1f);
            affect_flag = true;
        }
        else if(kanji.dictionary_unicode.mask_left_time_dic25[x] <= 0)
        {
            kanji.dictionary_unicode.mask_left_time_dic25[x] = 1f;
            affect_flag = true;
        }
        if (affect_flag)
        {
            // Each branch compares x with one fixed code; a code listed in the cooldown dictionary
            // but matched by no branch still starts its cooldown, with no effect.
            if(x==20912)
            {
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/zs_ice"));
                obj.transform.position = m_player.transform.position;
            }
            else if (x == 26495)
            {
                // 木
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/plank2"));
                obj.transform.position = m_player.transform.position;
                obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0));

            }
            else if (x == 26519)
            {
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/lin"));
                obj.transform.position = m_player.transform.position + new Vector3(0,2.5f,0f);
                obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 10));
            }
            else if (x == 26862)
            {
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/sen"));
                obj.transform.position = m_player.transform.position + new Vector3(0, 2.5f, 0f);
                obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 10));
            }
            else if (x == 28814)
            {
                // 火之炎
                fire_box_object.GetComponent<fire_box_code>().my_enable1();
            }
            else if (x == 28977)
            {
                // 火之炎
                fire_box_object.GetComponent<fire_box_code>().my_enable2();
            }
            else if (x == 32701)
            {
                // 羽翼
                if (!wings_object.activeInHierarchy)
                {
                    wings_object.SetActive(true);
                    wings_object.GetComponent<wings_code>().my_start();
                }
            }
            else if(x==32724)
            {
                // With the wings already active the pull is 700; otherwise the wings are enabled
                // first and the pull is 500.
                if (wings_object.activeInHierarchy)
                {
                    // 增加上升力
                    if(m_player.GetComponent<player>()!=null)
                        m_player.GetComponent<player>().pull_up(700);
                }
                else
                {
                    wings_object.SetActive(true);
                    wings_object.GetComponent<wings_code>().my_start();
                    if (m_player.GetComponent<player>() != null)
                        m_player.GetComponent<player>().pull_up(500);
                }
            }
            else if (x == 38081)
            {
                // 铁

                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/Fe"));
                // Spawns ahead of the player by a tenth of its horizontal velocity, so velocity.x
                // 20 gives an offset of 2.
                obj.transform.position = m_player.transform.position + 
                    new Vector3(m_player.GetComponent<Rigidbody2D>().velocity.x/10, 0f, 0f);
                obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0));
            }
            else if (x == 27687)
            {
                // 氧
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/O2"));
                obj.transform.position = m_player.transform.position;
            }
            else if (x == 27682)
            {
                // 氢
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/H2"));
                obj.transform.position = m_player.transform.position;
            }
            else if (x == 28867)
            {
                GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/CH"));
                obj.transform.position = m_player.transform.position;
            }
            else if (x == 38145)
            {
                // 锁定摄像头
                m_camera_code.Lock();
            }
            else if(x==38075)
            {
                m_player.GetComponent<player>().startZuan();
            }
        }

    }

    /// <summary>
    /// counter counts fixed steps while kanji_exist_flag is set; Update resets it to 0 on every
    /// rebuild.
    /// </summary>
    bool kanji_exist_flag,need_refresh_flag,start_flag;
    int counter = 0;
    void FixedUpdate()
    {
        // dajia_count runs 1 to 101, so a new dajia is spawned every 101 fixed steps.
        dajia_count++;
        if (dajia_count > 100)
        {
            dajia_count = 0;
            random_new_dajia();
        }
        if (update_xueliang_flag)
        {
            xuetiao_red.fillAmount -= 0.002f;
            if(xuetiao_red.fillAmount < xueliang / 1000f)
            {
                xuetiao_red.fillAmount = xueliang / 1000f;
                update_xueliang_flag = false;
            }
        }
        // Keys are copied first because the loop changes and removes entries, which would break an
        // enumeration over Keys.
        int[] m_key_array = new int[kanji.dictionary_unicode.mask_left_time_dic25.Keys.Count];
        kanji.dictionary_unicode.mask_left_time_dic25.Keys.CopyTo(m_key_array, 0);
        for (int i=0;i< m_key_array.Length;i++)
        {
            if (kanji.dictionary_unicode.mask_left_time_dic25[m_key_array[i]] > 0f)
                kanji.dictionary_unicode.mask_left_time_dic25[m_key_array[i]] -= 0.1f;
            else
                kanji.dictionary_unicode.mask_left_time_dic25.Remove(m_key_array[i]);
        }

        if(kanji_exist_flag) counter += 1;
        // Fires 201 steps after the last rebuild; the row objects are destroyed and m_queue is
        // emptied, so the next press starts a fresh sequence.
        if(counter>200)
        {
            kanji_exist_flag = false;
            counter = 0;
            foreach(GameObject x in kanji_list)
            {
                Destroy(x);
            }

            foreach (GameObject x in tianzige_list)
            {
                Destroy(x);
            }

            foreach (GameObject x in mask_list)
            {
                Destroy(x);
            }
            kanji_list.Clear();
            tianzige_list.Clear();
            mask_list.Clear();
            m_queue.Clear();
        }
    }

    /// <summary>
    /// Spreads m_queue.Length() positions a_step apart, centred on mean_point. Example with a_step
    /// 100: length 4 gives a first offset of (4/2-1)*100+50 = 150, so x offsets -150, -50, 50, 150;
    /// length 3 gives (3-1)/2*100 = 100, so -100, 0, 100.
    /// </summary>
    void update_position_list()
    {
        position_list.Clear();
        Vector2 kanji_first_anchoredPosition = mean_point;
        if(m_queue.Length()%2==0)
        {
            kanji_first_anchoredPosition.x -= (m_queue.Length() / 2 - 1) * a_step + a_step / 2;
        }
        else
        {
            kanji_first_anchoredPosition.x -= (m_queue.Length()-1)/2 * a_step;
        }
        for(int i=0;i< m_queue.Length();i++)
        {
            position_list.Add(kanji_first_anchoredPosition);
            kanji_first_anchoredPosition.x += a_step;
        }
    }

    void Update()
    {
        foreach (KeyValuePair<char, KeyCode> keyValue in kanji.dictionary_unicode.char_to_keyCode_dic)
        {
            // GetKeyDown is true only on the frame a key goes down, so holding a key counts as one
            // press.
            if (Input.GetKeyDown(keyValue.Value))
            {
                button_click(keyValue.Key);
            }
        }
        // Every row object is destroyed and rebuilt from m_queue, so positions always match the
        // current queue length.
        if(need_refresh_flag)
        {
            need_refresh_flag = false;

            // Restarts the 201-step timeout that FixedUpdate uses to clear the row.
            counter = 0;
            foreach(GameObject x in kanji_list)
            {
                Destroy(x);
            }

            foreach (GameObject x in tianzige_list)
            {
                Destroy(x);
            }

            foreach (GameObject x in mask_list)
            {
                Destroy(x);
            }
            kanji_list.Clear();
            tianzige_list.Clear();
            mask_list.Clear();


            update_position_list();
            for(int i=0;i< m_queue.Length();i++)
            {
                int m_unicode=m_queue.Read(i);
                // A queued code of 0 or less gets only a frame with no text; a code that is still
                // cooling down also gets a mask_code25 overlay.
                if(m_unicode>0)
                {
                    GameObject new_kanji = Instantiate(m_kanji_small,position_list[i],Quaternion.identity,parent);
                    new_kanji.GetComponent<UnityEngine.UI.Text>().text = kanji.dictionary_unicode.int_to_string_dic[m_unicode];
                    kanji_list.Add(new_kanji);
                    if(kanji.dictionary_unicode.mask_left_time_dic25.ContainsKey(m_unicode)==true)
                    {
                        GameObject new_mask = Instantiate(m_mask, position_list[i],Quaternion.identity,parent);
                        new_mask.AddComponent<mask_code25>();
                        new_mask.GetComponent<mask_code25>().myStart(m_unicode);
                        mask_list.Add(new_mask);
                    }
                }
                GameObject new_tianzige = Instantiate(m_tianzige, position_list[i], Quaternion.identity,parent);
                tianzige_list.Add(new_tianzige);
            }
        }
    }

    public void button_click(char m_button_char)
    {
        soundAudioSource[Random.Range(0, 2)].Play();
        bool environment_merged_flag = false;
        // Environment merges come first and stop the queue merges below when they succeed.
        if (kanji.dictionary_unicode.late_environment_kanji > 0)
        {
            int  new_kanji=kanji.dictionary_unicode.get_kanji(
                  kanji.dictionary_unicode.late_environment_kanji, kanji.dictionary_unicode.ui_dic25[m_button_char]);
            if (new_kanji > 0)
            {
                environment_merged_flag = true;
                kanji_other_real_reaction(new_kanji);
                // If the last queued code is the environment code itself, it is replaced by the
                // result instead of both staying in the row.
                if (m_queue.ReadLast() == kanji.dictionary_unicode.late_environment_kanji)
                {
                    m_queue.Dequeue2();
                    m_queue.Enqueue(new_kanji);
                }
                else
                    m_queue.Enqueue(new_kanji);
            }
        }
        if(!environment_merged_flag)
        {
            int new_kanji = kanji.dictionary_unicode.get_kanji(
                  m_queue.ReadLast(),m_queue.ReadSecondLast(), kanji.dictionary_unicode.ui_dic25[m_button_char]);
            if (new_kanji > 0)
            {
                kanji_other_real_reaction(new_kanji);
                m_queue.Dequeue2();
                m_queue.Dequeue2();
                m_queue.Enqueue(new_kanji);
            }
            else
            {
                new_kanji = kanji.dictionary_unicode.get_kanji(
                  m_queue.ReadLast(), kanji.dictionary_unicode.ui_dic25[m_button_char]);
                if(new_kanji>0)
                {
                    kanji_other_real_reaction(new_kanji);
                    m_queue.Dequeue2();
                    m_queue.Enqueue(new_kanji);
                }
                else if (kanji.dictionary_unicode.ui_dic25[m_button_char] > 0) m_queue.Enqueue(kanji.dictionary_unicode.ui_dic25[m_button_char]);
            }
            
        }
        // The slot is emptied whatever happened, with the negative value kanji_pickup_able25 looks
        // for; the flags then trigger the rebuild in Update and the timeout in FixedUpdate.
        kanji.dictionary_unicode.ui_dic25[m_button_char]= -1;
        Destroy(ui_kanji_dic[m_button_char]);
        need_refresh_flag = true;
        kanji_exist_flag = true;
    }

}
