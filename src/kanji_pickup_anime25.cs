/*
 * Slides a freshly picked-up UI character into its slot. start_anime records the start position
 * and font size, takes the slot's target from GetKanjiPosition, and divides both differences by
 * the frame span to get per-step increments. FixedUpdate then waits one step and applies the
 * increments on each of the next 100 steps, after which the component stays idle.
 */
using UnityEngine;

public class kanji_pickup_anime25 : MonoBehaviour
{
    int original_size;
    char target_char = 'P';
    Vector2 original_anchoredPosition;
    float a_step_size;
    Vector2 a_step_anchoredPosition;

    /// <summary>
    /// Moves the text from its spawn point to the slot position for slot_char over 100 fixed steps;
    /// the font size target equals the start, so the size step is 0.
    /// </summary>
    public void start_anime(char slot_char)
    {
        target_char = slot_char;

        frames_start = 0;
        frames_end = 100;

        RectTransform rectTransform =gameObject.GetComponent<RectTransform>();

        original_size = gameObject.GetComponent<UnityEngine.UI.Text>().fontSize;
        original_anchoredPosition = rectTransform.anchoredPosition;

        target_size = original_size;
        target_size_in_the_frame = original_size;
        target_anchoredPosition =kanji.dictionary_unicode.GetKanjiPosition(slot_char);

        // frames_end and frames_start are floats, so this is float division; with target_size
        // equal to original_size the step is 0f.
        a_step_size = (target_size- original_size) / (frames_end - frames_start);
        // Example: start (0,0) and target (300,-200) give a step of (3,-2), so 100 steps land on
        // the target up to float rounding.
        a_step_anchoredPosition = (target_anchoredPosition - original_anchoredPosition)
            / (frames_end - frames_start);

        // Set last, so FixedUpdate only starts once every step value is ready.
        start_flag = true;
    }

    /// <summary>
    /// Step 0 is the warm-up step; counter then runs 1 to 100 while moving and stops changing once
    /// it passes frames_end.
    /// </summary>
    int counter = 0;
    bool start_flag;

    int target_size;
    float target_size_in_the_frame;
    Vector2 target_anchoredPosition;
    float frames_start;
    float frames_end;

    private void FixedUpdate()
    {
        if(start_flag)
        {
            if(counter<= frames_start)
            {
                counter += 1;
                return;
            }
            if(counter<=frames_end && counter>frames_start)
            {
                
                RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
                
                target_size_in_the_frame += a_step_size;
                // The float accumulator keeps fractional steps adding up, while fontSize only
                // receives the rounded integer.
                gameObject.GetComponent<UnityEngine.UI.Text>().fontSize =
                    (int)System.Math.Round(target_size_in_the_frame);
                rectTransform.anchoredPosition += a_step_anchoredPosition;
                counter += 1;
            }
        }
    }

}
