using kanji; 
using UnityEngine;

public class bag_left_initial_unicode:MonoBehaviour
{
    /// <summary>
    /// x must be a key of int_to_string_dic. Child 0 displays the string and reports x when
    /// clicked.
    /// </summary>
    public void initial_unicode(int x)
    {
        GameObject temp = gameObject.transform.GetChild(0).gameObject;
        temp.gameObject.GetComponent<UnityEngine.UI.Text>().text =
            kanji.dictionary_unicode.int_to_string_dic[x];
        temp.GetComponent<bag_left_click_kanji>().my_kanji_unicode = x;
    }

    public void ForceDestroy()
    {
        GameObject tempp = gameObject.transform.GetChild(0).gameObject;
        tempp.GetComponent<bag_left_click_kanji>().ForceDestroy();

    }
}
