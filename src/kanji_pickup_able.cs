/*
 * A kanji pickup. It removes itself and its tianzige at Start if its code is already in
 * picked_kanji_list. When the player touches it, it spawns a UI copy of the kanji at the matching
 * screen point, plays a sound, and stores the code in the first free slot. The search tries ui_dic
 * first, then ui_page1_dic, then ui_page2_dic. It then records the code as picked and starts the
 * pickup animation.
 */
using UnityEngine;

using System;


public class kanji_pickup_able : MonoBehaviour
{

    public GameObject tianzige;
    public GameObject m_kanji_text;
    private char target_position = 'P';

    public GameObject kanji_press_control;

    public int kanji_unicode;

    public Transform parent;

    void Start()
    {
        foreach(int picked_code in kanji.dictionary_unicode.picked_kanji_list)
        {
            if(picked_code == kanji_unicode)
            {
                Destroy(tianzige);
                Destroy(gameObject);
            }
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "Player")
            return;

        Destroy(tianzige);

        if(kanji.dictionary_unicode.picked_kanji_list.Contains(kanji_unicode))
        {
            Destroy(gameObject);
        }
        else
        {
            // The world position is converted to a screen point, because the copy is a UI Text
            // placed under parent.
            GameObject new_kanji = Instantiate(m_kanji_text, Camera.main.WorldToScreenPoint(transform.position), Quaternion.identity, parent);
            new_kanji.GetComponent<UnityEngine.UI.Text>().text = kanji.dictionary_unicode.int_to_string_dic[kanji_unicode];
            AudioSource pick_audio = new_kanji.AddComponent<AudioSource>();
            pick_audio.clip = Resources.Load<AudioClip>("Sounds/pick");
            pick_audio.playOnAwake = false;
            pick_audio.volume = 0.5f;
            pick_audio.Play();
            new_kanji.AddComponent<kanji_pickup_anime>();

            //找一个空位置给这个kanji
            foreach (char c in kanji.dictionary_unicode.ui_char)
            {
                // A negative value marks a free slot. Only a slot in ui_dic gets a click_button
                // and is added to the press control's list.
                if (kanji.dictionary_unicode.ui_dic[c] < 0)
                {
                    kanji.dictionary_unicode.ui_dic[c] = kanji_unicode;
                    target_position = c;
                    new_kanji.AddComponent<click_button>();
                    new_kanji.GetComponent<click_button>().kanji_press_control = kanji_press_control;
                    new_kanji.GetComponent<click_button>().button_char = c;
                    kanji_press_control.GetComponent<kanji_press_anime>().add_to_uiKanjiList(new_kanji);
                    break;
                }
            }

            bool hasrect = false;
            // If target_position is still 'P', ui_dic had no free slot. The code is then stored in
            // page 1 or, failing that, page 2. If no page has room, it is stored nowhere but is
            // still marked as picked.
            if (target_position == 'P')
            {
                foreach (char c in kanji.dictionary_unicode.ui_char)
                {
                    if (kanji.dictionary_unicode.ui_page1_dic[c] < 0)
                    {
                        kanji.dictionary_unicode.ui_page1_dic[c] = kanji_unicode;
                        hasrect = true;
                        break;
                    }
                }
                if(!hasrect)
                {
                    foreach (char c in kanji.dictionary_unicode.ui_char)
                    {
                        if (kanji.dictionary_unicode.ui_page2_dic[c] < 0)
                        {
                            kanji.dictionary_unicode.ui_page2_dic[c] = kanji_unicode;
                            break;
                        }
                    }
                }
            }
            

            kanji.dictionary_unicode.picked_kanji_list.Add(kanji_unicode);
            // The animation receives either the ui_dic char or 'P' when the kanji went to a page.
            new_kanji.GetComponent<kanji_pickup_anime>().start_anime(target_position);


            Destroy(gameObject);
        }
    }
}
