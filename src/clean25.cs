/*
 * Handles objects entering this trigger by tag: the player and Kanji objects are moved back to
 * fixed points, Dajia enemies are removed through myDestroy, and other tags are ignored.
 */
using UnityEngine;

public class clean25 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.transform.position = new Vector3((float)-17.3, (float)-2.5, 0);
        }
        else if (collision.CompareTag("Dajia"))
        {
            collision.GetComponent<xuetiao_controler>().myDestroy();
        }
        else if (collision.CompareTag("Kanji"))
        {
            collision.transform.position = new Vector3((float)-10.69, (float)9.5, 0);
        }
    }
}
