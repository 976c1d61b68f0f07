/*
 * Deals 50 damage when the player enters this trigger, using the kpa set by the fire enemy that
 * spawned it.
 */
using UnityEngine;

public class custom_attack_trigger : MonoBehaviour
{
    public kanji_press_anime25 kpa;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            kpa.player_diaoxue(50);
        }
    }
}
