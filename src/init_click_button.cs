/*
 * In Awake, each listed object's click_button gets the first character of the object's name as its
 * button_char, plus the shared kanji_press_control. Every object in the list needs a click_button
 * component and a non-empty name.
 */
using System.Collections.Generic;
using UnityEngine;

public class init_click_button : MonoBehaviour
{

    public List<GameObject> to_ini_list;

    public GameObject kanji_press_control;

    private void Awake()
    {
        foreach(var to_ini in to_ini_list)
        {
            to_ini.GetComponent<click_button>().button_char = to_ini.name[0];
            to_ini.GetComponent<click_button>().kanji_press_control = kanji_press_control;
        }
    }
}
