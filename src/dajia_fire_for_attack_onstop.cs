/*
 * When its particle system stops, removes att at once and this object four seconds later.
 */
using UnityEngine;

public class dajia_fire_for_attack_onstop : MonoBehaviour
{
    public GameObject att;
    private void OnParticleSystemStopped()
    {
        Destroy(att);
        this.Invoke("denstroyself", 4f);
    }
    private void denstroyself()
    {
        Destroy(this.gameObject);
    }
}
