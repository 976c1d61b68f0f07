/*
 * In Awake, before any click_button25.Start reads them, gives each listed button the first
 * character of its name and the shared kanji_press_control.
 */
using System.Collections.Generic;
using UnityEngine;

public class init_click_button25 : MonoBehaviour
{
    public List<GameObject> to_ini_list;
    public GameObject kanji_press_control;
    private void Awake()
    {
        foreach(GameObject to_ini in to_ini_list)
        {
            to_ini.GetComponent<click_button25>().button_char = (to_ini.name)[0];
            to_ini.GetComponent<click_button25>().kanji_press_control = kanji_press_control;
        }
    }
}
