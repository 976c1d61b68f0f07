/*
 * When a Player-tagged object enters this trigger, destroys the linked m_other object and then
 * this object.
 */
using UnityEngine;

public class destroy_something : MonoBehaviour
{
    public GameObject m_other;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Destroy(this.m_other);
            Destroy(this.gameObject);
        }
    }
}
