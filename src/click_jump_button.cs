/*
 * Makes the player, found by the object name "player", jump once per pointer press on this UI
 * element. Holding the press does not repeat the jump.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class click_jump_button : EventTrigger
{

    player m_player;

    void Start()
    {
        m_player = GameObject.Find("player").GetComponent<player>();
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        m_player.jump();


    }

}
