/*
 * Holds new_game and destroy_game, which only log a short message.
 */
using UnityEngine;

public class dajia_control : MonoBehaviour
{
    public void new_game()
    {
        Debug.Log("new");
    }
    public void destroy_game()
    {
        Debug.Log("des");
    }
}
