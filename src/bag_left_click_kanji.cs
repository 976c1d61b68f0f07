/*
 * Drives one entry of the left list, which fades in after Start. A press plays its sound, dims the
 * text to 0.3 and shows the sibling marker at child 1 of the parent. The press also records that
 * marker and my_kanji_unicode as the shared selection in dictionary_unicode. Releasing restores
 * full alpha. ForceDestroy turns the fade-in into a fade-out that ends by destroying the parent
 * entry. While fading, the parent Image's alpha follows the text alpha scaled by 0.12156.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class bag_left_click_kanji:EventTrigger
{

    private Text sr_Text;
    private Image sr_Image;
    private float initial_alpha;
    private Color text_color;
    private Color parent_color;
    private GameObject erannta;
    public int my_kanji_unicode;
    private bool destroy_flag;
    private bool grow_flag;
    private AudioSource m_tas;
    void Start()
    {
        m_tas = gameObject.GetComponent<AudioSource>();
        sr_Text = gameObject.GetComponent<Text>();
        sr_Image = gameObject.transform.parent.gameObject.GetComponent<Image>();
        text_color = sr_Text.color;
        this.parent_color = sr_Image.color;
        // reset_to_initial restores this value, so a release during the fade-in or fade-out puts
        // the text straight back to full opacity.
        this.initial_alpha = 1.0f;
        grow_flag = true;

    }


    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // play music
        this.m_tas.Play();
        // appear change
        text_color[3] = 0.3f;
        sr_Text.color = text_color;
        // active another gameobject
        erannta = gameObject.transform.parent.GetChild(1).gameObject;
        erannta.SetActive(true);
        // Only one marker is visible at a time. The previous marker, unless it is this entry's own,
        // is hidden before this entry becomes the shared selection.
        if (kanji.dictionary_unicode.now_erannta_kanji_obj != null && kanji.dictionary_unicode.now_erannta_kanji_obj != this.erannta)
        {
            kanji.dictionary_unicode.now_erannta_kanji_obj.SetActive(false);
        }
        kanji.dictionary_unicode.now_erannta_kanji_obj = this.erannta;
        kanji.dictionary_unicode.now_erannta_kanji_unicode = this.my_kanji_unicode;
        
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        reset_to_initial();
    }
    void reset_to_initial()
    {
        this.text_color[3] = this.initial_alpha;
        if (sr_Text != null)
        {
            this.sr_Text.color = this.text_color;
        }
    }

    /// <summary>
    /// Growing is cancelled first so that the two fades in FixedUpdate do not work against each
    /// other.
    /// </summary>
    public void ForceDestroy()
    {
        this.grow_flag = false;
        this.destroy_flag = true;
    }

    void FixedUpdate()
    {
        if (this.destroy_flag)
        {
            // Falling 0.09 per step from full alpha, the text goes below 0.01 after roughly a
            // dozen steps, and then the whole parent entry is destroyed.
            text_color[3] -= 0.09f;
            this.parent_color[3] = this.text_color[3] * 0.12156f;
            this.sr_Text.color = text_color;
            this.sr_Image.color = this.parent_color;
            if (this.text_color[3] < 0.01)
            {
                Destroy(this.gameObject.transform.parent.gameObject);
            }
        }
        if (grow_flag)
        {
            // Rising 0.02 per step, a text starting at alpha 0 reaches 1.0 after about 50 steps
            // and stops growing.
            this.text_color[3] += 0.02f;
            this.parent_color[3] = this.text_color[3] * 0.12156f;
            this.sr_Text.color = text_color;
            this.sr_Image.color = this.parent_color;
            if (this.text_color[3] >= 1.0f)
            {
                grow_flag = false;
            }
        }
    }
}
