/*
 * Its trigger-enter handler is empty, so attaching this component has no effect on collisions.
 */
using UnityEngine;

using kanji;


public class test_collider : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {

    }


}
