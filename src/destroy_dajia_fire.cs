/*
 * Removes a dying fire enemy's physics, collider and AI and stops its particles at once. The
 * object itself is destroyed two seconds later, which leaves particles already emitted time to
 * finish.
 */
using UnityEngine;

public class destroy_dajia_fire : MonoBehaviour
{
    private Vector4 temp;
    public GameObject ps;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.GetComponent<Rigidbody2D>());
        Destroy(this.GetComponent<CircleCollider2D>());
        Destroy(this.GetComponent<ai_dajia_fire>());
        ps.GetComponent<ParticleSystem>().Stop();
        this.Invoke("destroyself", 2f);
    }

    void destroyself()
    {
        Destroy(this.gameObject);
    }
}
