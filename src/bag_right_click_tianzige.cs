/*
 * A slot button on a right page that acts only while a left entry is selected, meaning
 * now_erannta_kanji_unicode is above 0. A click plays its sound and spawns a right_kanji under the
 * same parent at the stored anchor for m_ui_char on page m_page_num. It writes the selected code
 * into that page's slot dictionary. It then clears the shared selection, hides its marker and adds
 * the new object to right_kanji_gameobj.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using kanji;

public class bag_right_click_tianzige:MonoBehaviour
{
    private Button m_Button;
    private AudioSource m_tas;
    public GameObject rightKanjiGameObjController;
    public int m_page_num;
    public char m_ui_char;
    // Start is called before the first frame update
    void Start()
    {
        m_Button = gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        this.m_tas = gameObject.GetComponent<AudioSource>();
    }

    void ButtonClickTest()
    {
        // check if no erannta selecting, return null

        if (dictionary_unicode.now_erannta_kanji_unicode > 0)
        {
            this.m_tas.Play();
            // grow out new right kanji gameobject
            GameObject g1 = (GameObject)Instantiate(Resources.Load("Prefabs/right_kanji"),
                Vector2.zero,
                Quaternion.Euler(Vector3.zero),
                gameObject.transform.parent);

            g1.GetComponent<bag_right_click_kanji>().my_page_num = this.m_page_num;
            g1.GetComponent<bag_right_click_kanji>().my_ui_char = this.m_ui_char;

            // The text and the slot entries below must read the selected code before it is reset
            // to -1 further down.
            g1.GetComponent<Text>().text = dictionary_unicode.int_to_string_dic[dictionary_unicode.now_erannta_kanji_unicode];



            // A page number other than 1 or 2 leaves the object where Instantiate placed it and
            // records nothing in either slot dictionary.
            if (m_page_num == 1)
            {
                g1.GetComponent<RectTransform>().anchoredPosition = dictionary_unicode.bag_ui_page1_position[m_ui_char];
                dictionary_unicode.ui_page1_dic[this.m_ui_char] = dictionary_unicode.now_erannta_kanji_unicode;
            } else if (m_page_num == 2)
            {
                g1.GetComponent<RectTransform>().anchoredPosition = dictionary_unicode.bag_ui_page2_position[m_ui_char];
                dictionary_unicode.ui_page2_dic[this.m_ui_char] = dictionary_unicode.now_erannta_kanji_unicode;
            }
            

            // dictionary_unicode.now_erannta_kanji_unicode to -1
            dictionary_unicode.now_erannta_kanji_unicode = -1;
            // close erannta gameObject
            dictionary_unicode.now_erannta_kanji_obj.SetActive(false);
            // Hiding the marker relies on now_erannta_kanji_obj being set whenever the selected
            // code is above 0, as the press handler on the left entry does.
            dictionary_unicode.now_erannta_kanji_obj = null;
            // add to dictionary_unicode.right_kanji_gameobj
            dictionary_unicode.right_kanji_gameobj.Add(g1);

        }
    }

    
}
