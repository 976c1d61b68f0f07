/*
 * work() clears the list and arms the trigger. Each Dajia-tagged object staying inside then gets
 * jiaxue(300) on its xuetiao_controler the first time it is seen. The object is remembered even
 * without that component. The first repeat contact from a remembered object disarms the trigger
 * until work() is called again.
 */
using System.Collections.Generic;
using UnityEngine;

public class zhiliao_trigger:MonoBehaviour
{
    private List<GameObject> lgo = new List<GameObject>();
    private bool work_flag;
    public void work()
    {
        this.lgo.Clear();
        this.work_flag = true;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (this.work_flag)
        {
            if (collision.CompareTag("Dajia"))
            {
                if (!this.lgo.Contains(collision.gameObject))
                {
                    xuetiao_controler xc = collision.GetComponent<xuetiao_controler>();
                    if (xc != null)
                    {
                        xc.jiaxue(300);
                    }

                    this.lgo.Add(collision.gameObject);
                }
                else
                {
                    this.work_flag = false;
                }
            }
        }
    }
}
