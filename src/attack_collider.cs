/*
 * Deals 50 damage through kanji_press_anime25 when the player's collider physically hits this
 * object; the parent must carry a xuetiao_controler.
 */
using UnityEngine;

public class attack_collider : MonoBehaviour
{
    private kanji_press_anime25 kpa;
    // Start is called before the first frame update
    void Start()
    {
        kpa = this.transform.parent.GetComponent<xuetiao_controler>().kanji_press_control.GetComponent<kanji_press_anime25>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            kpa.player_diaoxue(50);
        }
    }
}
