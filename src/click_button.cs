/*
 * Makes a UI Image or Text act as a key. Pointer-down reports button_char to kanji_press_anime and
 * dims the graphic to alpha 0.3, and pointer-up restores the starting alpha. After ForceDestroy,
 * FixedUpdate fades a Text out and destroys the object. While grow_flag is set, it fades the Text
 * up to full alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class click_button : EventTrigger
{

    Image sr_Image;
    Text sr_Text;
    float initial_alpha;
    Color graphic_color;

    /// <summary>
    /// True means colour changes go to sr_Image, false means they go to sr_Text.
    /// </summary>
    bool Image_bool_flag;
    public char button_char;

    kanji_press_anime kpa;
    public GameObject kanji_press_control;

    bool destroy_flag;

    bool grow_flag;

    void Start()
    {
        // kanji_press_control must be assigned, or this line throws. kpa can still be null if that
        // object has no kanji_press_anime, and button_down checks for that.
        kpa = kanji_press_control.GetComponent<kanji_press_anime>();
        if (this.gameObject.GetComponent<Image>() != null)
        {
            sr_Image = this.gameObject.GetComponent<Image>();
            Image_bool_flag = true;
        }
        else if (this.gameObject.GetComponent<Text>() != null)
        {
            sr_Text = this.gameObject.GetComponent<Text>();
            Image_bool_flag = false;
        }
        else
        {
            // An object with neither an Image nor a Text has nothing to tint, so it is destroyed.
            // The return skips reading a colour.
            Destroy(this.gameObject);
            return;
        }
        if (Image_bool_flag)
        {
            graphic_color = this.sr_Image.color;
        }
        else
        {
            graphic_color = this.sr_Text.color;
        }
        // Index 3 of a Color is alpha.
        initial_alpha = graphic_color[3];
    }

    void button_down()
    {
        if (kpa != null)
        {
            kpa.button_click(button_char);
        }
        // Any press sets alpha to 0.3, whatever the starting alpha was.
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
        this.button_down();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        reset_to_initial();
    }

    public void ForceDestroy()
    {
        // Clearing grow stops the fade-in from working against the fade-out in the same tick.
        grow_flag = false;
        destroy_flag = true;
    }

    void FixedUpdate()
    {
        if (destroy_flag)
        {
            // At 0.09 per tick, alpha 1 drops below 0.01 in about a dozen ticks. Only a Text shows
            // the fade, but an Image object is still destroyed once alpha falls.
            graphic_color[3] -= 0.09f;
            if (sr_Text != null)
            {
                sr_Text.color = graphic_color;
            }
            if (graphic_color[3] < 0.01)
            {
                Destroy(this.gameObject);
            }
        }
        if (grow_flag)
        {
            graphic_color[3] += 0.02f;
            if (sr_Text != null)
            {
                sr_Text.color = graphic_color;
            }
            // Fade-in stops once alpha reaches 1.
            if (graphic_color[3] >= 1)
            {
                grow_flag = false;
            }
        }

    }

    void OnDisable()
    {
        // Schedules the alpha restore one second after disabling. reset_to_initial checks for null
        // because the graphic may be gone by then.
        Invoke("reset_to_initial", 1);
    }

}
