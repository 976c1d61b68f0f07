/*
 * Turns a UI Image or Text into a pressable key that reports its character to kanji_press_anime25
 * and dims while held. Start picks the graphic and remembers its starting alpha. Pointer down
 * sends button_char and drops alpha to 0.3, and pointer up restores it. ForceDestroy switches
 * FixedUpdate into a fade-out that destroys the object. init_click_button25 can fill button_char
 * and kanji_press_control in Awake, before Start reads them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class click_button25 : EventTrigger
{
    UnityEngine.UI.Image sr_Image;
    UnityEngine.UI.Text sr_Text;
    float initial_alpha;
    Color graphic_color;
    bool Image_bool_flag;

    /// <summary>
    /// Image buttons overwrite this in Start with the first character of the object's name; Text
    /// buttons keep the value they were given.
    /// </summary>
    public char button_char;
    public GameObject kanji_press_control;
    private kanji_press_anime25 kpa;


    private bool destroy_flag = false;
    private bool grow_flag = false;
    void Start()
    {
        kpa = kanji_press_control.GetComponent<kanji_press_anime25>();
        if (this.gameObject.GetComponent<UnityEngine.UI.Image>() != null)   
        {
            sr_Image = this.gameObject.GetComponent<UnityEngine.UI.Image>();
            Image_bool_flag = true;
        }
        else if (this.gameObject.GetComponent<UnityEngine.UI.Text>() != null)
        {
            sr_Text = this.gameObject.GetComponent<UnityEngine.UI.Text>();
            Image_bool_flag = false;
        }
        else
        {
            // Objects with neither Image nor Text are destroyed, and the rest of Start is skipped.
            Destroy(this.gameObject);
            return;
        }
        if (Image_bool_flag)
        {
            graphic_color = sr_Image.color;
            button_char = (this.gameObject.name)[0];
        }
        else
        {
            graphic_color = sr_Text.color;
        }
        // graphic_color is a struct copy, so each change must be written back to the Image or Text
        // before it shows.
        initial_alpha = graphic_color[3];
    }

    void button_down()
    {
        if(kpa != null)
        {
            kpa.button_click(this.button_char);
        }
        graphic_color[3] = 0.3f;
        if (Image_bool_flag)
        {
            sr_Image.color = graphic_color;
        }
        else
        {
            sr_Text.color = graphic_color;
        }
    }
    void reset_to_initial()
    {
        graphic_color[3] = initial_alpha;
        if (Image_bool_flag)
        {
            if (sr_Image != null)
            {
                sr_Image.color = graphic_color;
            }
        }
        else
        {
            if (sr_Text != null)
            {
                sr_Text.color = graphic_color;
            }
        }
    }


    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        button_down();
    }
    /// <summary>
    /// Alpha goes back to the value read in Start; only the alpha was changed, so the tint stays
    /// the same.
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData)
    {
        reset_to_initial();
    }
    public void ForceDestroy()
    {
        grow_flag = false;
        destroy_flag = true;
    }
    private void FixedUpdate()
    {
        if (destroy_flag == true)
        {
            // From alpha 1, losing 0.09 per step destroys the object after about a dozen steps;
            // only Text graphics show the fade on screen.
            graphic_color[3] = graphic_color[3] - 0.09f;
            if(sr_Text != null)
            {
                sr_Text.color = graphic_color;
            }
            if(graphic_color[3] < 0.01)
            {
                Destroy(this.gameObject);
            }
        }
        if (grow_flag == true)
        {
            graphic_color[3] = graphic_color[3] + 0.02f;
            if (sr_Text != null)
            {
                sr_Text.color = graphic_color;
            }
            if (graphic_color[3] >= 1)
            {
                grow_flag = false;
            }
        }
    }
}
