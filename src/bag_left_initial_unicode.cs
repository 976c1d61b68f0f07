using kanji; 
using UnityEngine;

public class bag_left_initial_unicode:MonoBehaviour
{
    /// <summary>
    /// kanji_unicode must be a key of int_to_string_dic. Child 0 displays the string and reports
    /// kanji_unicode when clicked.
    /// </summary>
    public void initial_unicode(int kanji_unicode)
    {
        GameObject kanji_obj = gameObject.transform.GetChild(0).gameObject;
        kanji_obj.gameObject.GetComponent<UnityEngine.UI.Text>().text =
            kanji.dictionary_unicode.int_to_string_dic[kanji_unicode];
        kanji_obj.GetComponent<bag_left_click_kanji>().my_kanji_unicode = kanji_unicode;
    }

    public void ForceDestroy()
    {
        GameObject kanji_obj = gameObject.transform.GetChild(0).gameObject;
        kanji_obj.GetComponent<bag_left_click_kanji>().ForceDestroy();

    }
}
