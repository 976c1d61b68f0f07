/*
 * Writes the settings file through kanji.write_save_file when this object is clicked.
 */
using Common.EventBus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class save_setting : MonoBehaviour
{
    void OnMouseDown()
    {
        kanji.write_save_file.do_write_setting_file();
    }
}
