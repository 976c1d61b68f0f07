/*
 * Each time a collider tagged ManyBall enters this trigger, spawns a new circle_white prefab from
 * Resources at one fixed world position.
 */
using UnityEngine;

public class another_ball:MonoBehaviour
{
    public Vector3 start_position;
    private void Start()
    {
       
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "ManyBall")
        {
            GameObject ball = (GameObject)(Instantiate(Resources.Load("Prefabs/circle_white")));
            ball.transform.position = new Vector3(-32.72f, 9.0f, 0.0f);
        }
    }
}
