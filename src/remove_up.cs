/*
 * Once the player enters this trigger, slides m_other right by 0.02 per step until it passes
 * final_x, then removes itself.
 */
using UnityEngine;

public class remove_up : MonoBehaviour
{
    private bool huakuai_flag = false;
    public GameObject m_other;
    public float final_x;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            huakuai_flag = true;
        }
    }
    private void FixedUpdate()
    {
        if (huakuai_flag == true)
        {
            Vector3 pos = m_other.transform.position;
            pos.x += 0.02f;
            if (pos.x > final_x)
            {
                // Destroy takes effect at the end of the frame, so this step's move below still
                // applies.
                Destroy(this.gameObject);
            }
            m_other.transform.position = pos;
        }
    }
}
