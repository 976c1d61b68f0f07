/*
 * Keeps the camera's large view on while the pointer is held down on this UI element, and turns it
 * off on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class button_large_see_code : EventTrigger
{

    public GameObject m_camera;
    private camera m_camera_code;

    void Start()
    {
        // The camera is found by the object name "Main Camera", so Start throws if no object has
        // that name.
        m_camera = GameObject.Find("Main Camera");
        m_camera_code = m_camera.GetComponent<camera>();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        m_camera_code.enableLargeView();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        m_camera_code.disableLargeView();
    }

    void reset_to_initial()
    {
        m_camera_code.disableLargeView();
    }

    void OnDisable()
    {
        // Disabling the element mid-press means no pointer-up arrives, so this schedules large
        // view to be turned off after one second.
        Invoke("reset_to_initial", 1);
    }

}
