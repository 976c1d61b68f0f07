/*
 * Forwards each pointer press on this UI element to right() on the kanji_eluosifangkuai_control of
 * the object named new_target, which Start looks up once.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Unity;

public class eluosifangkuai_right : EventTrigger
{
    private GameObject m_controller;
    private kanji_eluosifangkuai_control kec;

    void Start()
    {
        m_controller=GameObject.Find("new_target");
        kec=m_controller.GetComponent<kanji_eluosifangkuai_control>();
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        
        //向右
        kec.right();
    }
}
