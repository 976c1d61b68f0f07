/*
 * Quits the application when this object is clicked.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class exit : MonoBehaviour
{
    void OnMouseDown()
    {
        Application.Quit();
    }
}
