/*
 * Logs "enter" or "exit" with the current time whenever a collider enters or leaves this trigger.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("enter" + Time.time);
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("exit" + Time.time);
    }
}
