/*
 * Pressing this marker clears the shared selection in dictionary_unicode (object null, code -1)
 * and hides the marker.
 */
using UnityEngine.EventSystems;

public class bag_left_click_erannta:EventTrigger
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        kanji.dictionary_unicode.now_erannta_kanji_obj = null;
        kanji.dictionary_unicode.now_erannta_kanji_unicode = -1;
        gameObject.SetActive(false);
    }
}
