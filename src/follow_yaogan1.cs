/*
 * Each frame, it places this UI rect at m_yaogan1's position relative to m_yaogan0, shifted by the
 * point that yaogan_code.GetCentralPosition returns.
 */
using UnityEngine;

public class follow_yaogan1 : MonoBehaviour
{
    public RectTransform m_yaogan1;
    public GameObject m_yaogan0;

    private RectTransform rect;
    private RectTransform m_yaogan0_rect;

    yaogan_code yc;

    void Start()
    {
        rect = transform as RectTransform;
        yc = m_yaogan0.GetComponent<yaogan_code>();

        m_yaogan0_rect = m_yaogan0.transform as RectTransform;
    }

    void Update()
    {
        // Example: with m_yaogan1 at (50, 20), m_yaogan0 at (40, 10) and a central point of (0,
        // 0), the result is (10, 10).
        rect.anchoredPosition = m_yaogan1.anchoredPosition - m_yaogan0_rect.anchoredPosition + yc.GetCentralPosition();
    }
}
