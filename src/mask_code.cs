/*
 * Makes an Image's fill show the remaining cooldown of one kanji. After myStart it copies that
 * kanji's value from mask_left_time_dic into fillAmount each frame, and sets the fill to 0 and
 * stops once the value is at or below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class mask_code : MonoBehaviour
{
    private bool updating_flag;
    private int m_kanji_unicode;
    private float left_time;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void myStart(int kanji_unicode)
    {
        this.m_kanji_unicode = kanji_unicode;
        updating_flag = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until myStart supplies the kanji.
        if (updating_flag)
        {
            // If the entry was removed before a non-positive value was seen, the fill keeps its
            // last value.
            if (kanji.dictionary_unicode.mask_left_time_dic.ContainsKey(m_kanji_unicode))
            {
                left_time = kanji.dictionary_unicode.mask_left_time_dic[m_kanji_unicode];
                if (left_time <= 0)
                {
                    this.gameObject.GetComponent<Image>().fillAmount = 0;
                    updating_flag = false;
                    return;
                }
                this.gameObject.GetComponent<Image>().fillAmount = left_time;
            }
        }

    }
}
