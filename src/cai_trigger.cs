using UnityEngine;

public class cai_trigger : MonoBehaviour
{
    private xuetiao_controler xc;
    // Start is called before the first frame update
    void Start()
    {
        // The parent must carry xuetiao_controler.
        xc = this.transform.parent.GetComponent<xuetiao_controler>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // A player touch hurts the enemy by 250.
            xc.diaoxue(250);
        }
    }
}
