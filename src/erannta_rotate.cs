/*
 * Spins this UI element clockwise at 10 degrees per second of frame time.
 */
using UnityEngine;

public class erannta_rotate:MonoBehaviour
{
    private RectTransform rect;
    private void Update()
    {
        this.rect = gameObject.transform as RectTransform;
        rect.Rotate(Vector3.back * Time.deltaTime * 10.0f);
    }
}
