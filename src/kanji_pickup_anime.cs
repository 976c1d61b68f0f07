/*
 * Animates a keyboard kanji toward its slot. start_anime records the Text's current font size and
 * anchored position, picks the end size (0 for slot char 'P', otherwise unchanged) and the slot
 * position from GetKanjiPosition, and splits both changes into equal per-step increments.
 * FixedUpdate applies one increment per fixed step until frames_end is reached. Once the run is
 * over, an object started with 'P' is destroyed; any other object stays where it ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class kanji_pickup_anime : MonoBehaviour
{
    /// <summary>
    /// Font size read from the Text component when start_anime runs, used as the starting size of
    /// the shrink.
    /// </summary>
    private int original_size;
    private Vector2 original_anchoredPosition;

    private float a_step_size;
    private Vector2 a_step_anchoredPosition;

    private int counter;

    private bool start_flag;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Must be called before FixedUpdate does anything, because it sets start_flag. For a font size
    /// of 40 and slot 'P', a_step_size = (0 - 40) / (200 - 0) = -0.2 per step.
    /// </summary>
    public void start_anime(char slot_char)
    {
        target_char = slot_char;

        frames_start = 0f;
        frames_end = 200f;

        RectTransform m_rect_transform = this.gameObject.GetComponent<RectTransform>();

        original_size = this.gameObject.GetComponent<Text>().fontSize;
        original_anchoredPosition = m_rect_transform.anchoredPosition;

        if (slot_char == 'P')
        {
            this.target_size = 0;
        }
        else
        {
            this.target_size = original_size;
        }
        // Running float size, so fractional steps such as -0.2 add up instead of being lost to
        // rounding of the integer fontSize.
        target_size_in_the_frame = original_size;

        target_anchoredPosition = kanji.dictionary_unicode.GetKanjiPosition(slot_char);

        // The integer difference is divided by the float frame span, so the step stays fractional.
        a_step_size = (target_size - original_size) / (frames_end - frames_start);
        a_step_anchoredPosition = (target_anchoredPosition - original_anchoredPosition) / (frames_end - frames_start);

        start_flag = true;
    }

    void FixedUpdate()
    {
        if (start_flag)
        {
            // The first fixed step only moves counter from 0 to 1; animation starts on the next
            // one.
            if (counter <= frames_start)
            {
                counter += 1;
                return;
            }
            // Counter values 1 through 200 each apply one increment, 200 in all, so size and
            // position end at their targets apart from float rounding.
            if (counter <= frames_end && counter > frames_start)
            {
                RectTransform m_rect_transform = this.gameObject.GetComponent<RectTransform>();
                target_size_in_the_frame += a_step_size;
                // Rounding rather than truncating keeps, for example, 39.8 at 40 instead of 39.
                this.gameObject.GetComponent<Text>().fontSize = (int)System.Math.Round(target_size_in_the_frame);
                m_rect_transform.anchoredPosition = m_rect_transform.anchoredPosition + a_step_anchoredPosition;
                counter += 1;
            }
            else
            {
                // Reached on every fixed step after the run; only a 'P' object is removed, others
                // keep running this empty branch.
                if (target_char == 'P')
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Defaults to 'P' but is always overwritten by start_anime before FixedUpdate can read it.
    /// </summary>
    private char target_char = 'P';

    private int target_size;
    private float target_size_in_the_frame;

    private Vector2 target_anchoredPosition;

    private float frames_start;

    private float frames_end;
}
