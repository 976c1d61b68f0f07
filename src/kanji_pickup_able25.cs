/*
 * Turns a dropped character into a slot item when an object tagged Player touches it. The first
 * slot in ui_char whose ui_dic25 value is negative receives the code, and a UI text is spawned at
 * the drop's screen position. That text gets a click_button25 for its slot, is registered with
 * kanji_press_anime25, plays a pick sound and gets a kanji_pickup_anime25 that slides it to the
 * slot, after which the world drop is destroyed.
 */
using UnityEngine;

public class kanji_pickup_able25 : MonoBehaviour
{
    public GameObject m_kanji_text;
    public GameObject kanji_press_control;
    public int kanji_unicode;
    public Transform parent;

    /// <summary>
    /// 'P' is the marker checked after the scan to tell that no free slot was found.
    /// </summary>
    char target_position='P';

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "Player")
            return;
        foreach(char slot_char in kanji.dictionary_unicode.ui_char)
        {
            // 找到空格
            if(kanji.dictionary_unicode.ui_dic25[slot_char]<0)
            {
                target_position = slot_char;
                break;
            }
        }
        if (target_position == 'P')
            return;
        kanji.dictionary_unicode.ui_dic25[target_position]=kanji_unicode;
        // WorldToScreenPoint turns the drop's world position into the screen point where the UI
        // copy appears, so it starts where the drop was seen.
        GameObject new_kanji = Instantiate(m_kanji_text,
            Camera.main.WorldToScreenPoint(transform.position), Quaternion.identity, parent);
        new_kanji.GetComponent<UnityEngine.UI.Text>().text = kanji.dictionary_unicode.int_to_string_dic[kanji_unicode];
        new_kanji.AddComponent<click_button25>();
        new_kanji.GetComponent<click_button25>().kanji_press_control =kanji_press_control;
        new_kanji.GetComponent<click_button25>().button_char = target_position;
        kanji_press_control.GetComponent<kanji_press_anime25>().add_to_uiKanjiList(new_kanji,target_position);
        // 设置声音
        AudioSource m_audioSource = new_kanji.AddComponent<AudioSource>();
        m_audioSource.clip = Resources.Load<AudioClip>("Sounds/pick");
        m_audioSource.playOnAwake = false;
        m_audioSource.volume = .5f;
        m_audioSource.Play();

        new_kanji.AddComponent<kanji_pickup_anime25>();
        new_kanji.GetComponent<kanji_pickup_anime25>().start_anime(target_position);
        
        Destroy(gameObject);
    }
}
