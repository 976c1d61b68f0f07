/*
 * When enabled, walks every character in dictionary_unicode.ui_char. For each page whose slot
 * dictionary holds a code above 0 for that character, it spawns a right_kanji under this object's
 * parent. The new object shows that code's string at the page's stored anchor and is tagged with
 * page and character so a press can clear the slot. It is then added to right_kanji_gameobj.
 */
using kanji;
using UnityEngine;

public class bag_right_on_enable:MonoBehaviour
{
    void OnEnable()
    {
        foreach (char ui_char in dictionary_unicode.ui_char)
        {
            // Codes of 0 or below, such as the -1 written when a slot is cleared, count as an
            // empty slot.
            if (dictionary_unicode.ui_page1_dic[ui_char] > 0)
            {
                GameObject g1 = (GameObject)Instantiate(Resources.Load("Prefabs/right_kanji"),
                Vector2.zero,
                Quaternion.Euler(Vector3.zero),
               gameObject.transform.parent);

                g1.GetComponent<bag_right_click_kanji>().my_page_num = 1;
                g1.GetComponent<bag_right_click_kanji>().my_ui_char = ui_char;

                g1.GetComponent<UnityEngine.UI.Text>().text = dictionary_unicode.int_to_string_dic[dictionary_unicode.ui_page1_dic[ui_char]];
                g1.GetComponent<RectTransform>().anchoredPosition = dictionary_unicode.bag_ui_page1_position[ui_char];
                dictionary_unicode.right_kanji_gameobj.Add(g1);
            }
            // This check is independent of page 1, so one character can produce two objects.
            if (dictionary_unicode.ui_page2_dic[ui_char] > 0)
            {
                GameObject g1 = (GameObject)Instantiate(Resources.Load("Prefabs/right_kanji"),
                Vector2.zero,
                Quaternion.Euler(Vector3.zero),
               gameObject.transform.parent);

                g1.GetComponent<bag_right_click_kanji>().my_page_num = 2;
                g1.GetComponent<bag_right_click_kanji>().my_ui_char = ui_char;

                g1.GetComponent<UnityEngine.UI.Text>().text = dictionary_unicode.int_to_string_dic[dictionary_unicode.ui_page2_dic[ui_char]];
                g1.GetComponent<RectTransform>().anchoredPosition = dictionary_unicode.bag_ui_page2_position[ui_char];
                dictionary_unicode.right_kanji_gameobj.Add(g1);
            }
        }
    }

   
}
