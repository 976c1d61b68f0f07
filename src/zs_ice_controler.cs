/*
 * A timed effect that arms one second after Start, disarms half a second later and destroys itself
 * at four seconds. While armed, each Dajia-tagged object staying in the trigger that has a
 * xuetiao_controler gets ice() called once.
 */
using System.Collections.Generic;
using UnityEngine;

public class zs_ice_controler:MonoBehaviour
{
    private List<GameObject> lgo = new List<GameObject>();
    private bool work_flag;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("work", 1f);
        Invoke("retire", 1.5f);
        Invoke("des", 4f);
    }

    private void work()
    {
        this.work_flag = true;
    }

    private void retire()
    {
        this.work_flag = false;
    }

    private void des()
    {
        Destroy(gameObject);
    }


    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!work_flag)
            return;
        if (collision.CompareTag("Dajia"))
        {
            if (this.lgo.Contains(collision.gameObject))
                return;
            xuetiao_controler xc = collision.GetComponent<xuetiao_controler>();
            if (xc != null)
            {
                xc.ice();
                // Only objects with the component are remembered, so objects without it are
                // checked again on every step.
                this.lgo.Add(collision.gameObject);
            }
        }
    }
    
}
