/*
 * Reports a Player-tagged collider that has a player component entering and leaving this trigger,
 * calling startRed and stopRed so the player's red-zone count stays balanced.
 */
using UnityEngine;

public class red_trigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player p1 = collision.GetComponent<player>();
            if (p1 != null)
            {
                p1.startRed();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            player p1 = collision.GetComponent<player>();
            if (p1 != null)
            {
                p1.stopRed();
            }
        }
    }


}
