/*
 * Drives a cooldown overlay's Image fill from one character code's entry in the shared
 * mask_left_time_dic25. Update copies the remaining time into fillAmount and stops updating once
 * it is no longer positive.
 */
using UnityEngine;

public class mask_code25 : MonoBehaviour
{
    bool updating_flag;
    int m_kanji_unicode;
    float left_time;

    void Start()
    {
    }

    /// <summary>
    /// Binds the overlay to character kanji_unicode; the fill follows its remaining cooldown, from 1 down to 0.
    /// </summary>
    public void myStart(int kanji_unicode)
    {
        m_kanji_unicode = kanji_unicode;
        updating_flag = true;
    }

    void Update()
    {
        if (!updating_flag)
            return;
        // Once kanji_press_anime25 removes the entry, the fill keeps its last value.
        if (!kanji.dictionary_unicode.mask_left_time_dic25.ContainsKey(m_kanji_unicode))
            return;
        left_time = kanji.dictionary_unicode.mask_left_time_dic25[m_kanji_unicode];
        UnityEngine.UI.Image m_image = gameObject.GetComponent<UnityEngine.UI.Image>();
        if (left_time <= 0f)
        {
            m_image.fillAmount = 0f;
            updating_flag = false;
        }
        else
        {
            m_image.fillAmount = left_time;
        }
    }
}
