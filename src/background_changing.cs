/*
 * Pushes this body right with a constant force each physics step; once it passes x = 60 it is
 * moved back by 163.52 units, so it keeps scrolling in a loop.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class background_changing : MonoBehaviour
{
    // Start is called before the first frame update
    private Rigidbody2D m_Rigidbody2D;
    void Start()
    {
        m_Rigidbody2D=gameObject.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        m_Rigidbody2D.AddForce(new Vector2(1.0f,0));
        if(transform.position.x>60.0f)
        {
            Vector2 pos=transform.position;
            pos.x-=163.52f;
            transform.position=pos;
        }
    }
}
