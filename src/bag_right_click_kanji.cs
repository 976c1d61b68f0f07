/*
 * A kanji placed on a slot of the right page, which fades in after Start. A press clears its slot
 * by setting the entry for my_ui_char to -1 in ui_page1_dic or ui_page2_dic, chosen by
 * my_page_num. The press then fades the text until the object is destroyed. ForceDestroy starts
 * the same fade-out without clearing the slot.
 */
using kanji;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class bag_right_click_kanji:EventTrigger
{
    private Text sr_Text;
    private Color text_color;
    private bool destroy_flag;
    private bool grow_flag;
    public int my_page_num;
    public char my_ui_char;
    // Start is called before the first frame update
    void Start()
    {
        sr_Text = gameObject.GetComponent<Text>();
        text_color = sr_Text.color;
        grow_flag = true;
    }

    public void StartGrow()
    {
        grow_flag = true;
    }

    public void ForceDestroy()
    {
        grow_flag = false;
        destroy_flag = true;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (my_page_num == 1)
        {
            dictionary_unicode.ui_page1_dic[my_ui_char] = -1;
        } else if (my_page_num == 2)
        {
            dictionary_unicode.ui_page2_dic[my_ui_char] = -1;
        }
        
        // destroy (Fade out)
        if (!destroy_flag)
        {
            // Only the first press sets alpha to 0.7; a later press during the fade leaves the
            // alpha still falling.
            text_color[3] = 0.7f;
            sr_Text.color = text_color;
        }

        grow_flag = false;
        destroy_flag = true;

    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }
   

    void FixedUpdate()
    {
        if (destroy_flag)
        {
            // From 0.7 at 0.09 per step, alpha drops below 0.01 after 8 steps.
            text_color[3] -= 0.09f;
            this.sr_Text.color = text_color;
            if (text_color[3] < 0.01)
            {
                Destroy(gameObject);
            }
        }
        if (grow_flag)
        {
            this.text_color[3] += 0.02f;
            this.sr_Text.color = text_color;
            if (this.text_color[3] >= 1.0f)
            {
                grow_flag = false;
            }
        }
    }

}
