/*
 * Deals 50 damage through kanji_press_anime25 each time the player enters this trigger; the parent
 * must carry a xuetiao_controler.
 */
using UnityEngine;

public class attack_trigger : MonoBehaviour
{
    private kanji_press_anime25 kpa;
    // Start is called before the first frame update
    void Start()
    {
        kpa = this.transform.parent.GetComponent<xuetiao_controler>().kanji_press_control.GetComponent<kanji_press_anime25>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            kpa.player_diaoxue(50);
        }
    }
}
