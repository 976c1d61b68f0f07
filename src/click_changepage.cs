/*
 * Switches between two kanji pages by button click or by numpad 7, 4 or 1. It highlights the label
 * of the current page and asks kanji_press_anime to redraw for that page. The button hides itself
 * when newest_chapter is 1 or less.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using kanji;
using UnityEngine.EventSystems;

public class click_changepage : MonoBehaviour
{

    private Button m_Button;
    private AudioSource m_tas;
    /// <summary>
    /// This is the current page, 1 or 2, starting at 1.
    /// </summary>
    int own_int = 1;
    public GameObject kanji_press_control;
    public GameObject Text1;
    public GameObject Text2;

    void Start()
    {
        if (sence_control.newest_chapter <= 1)
        {
            // Start keeps running after this, so the listener is still added. Update does not run
            // on an inactive object, so the numpad keys stop working too.
            this.gameObject.SetActive(false);
        }
        m_Button = this.gameObject.GetComponent<Button>();
        m_Button.onClick.AddListener(ButtonClickTest);
        m_tas = this.gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad7) ||
            Input.GetKeyDown(KeyCode.Keypad4) ||
            Input.GetKeyDown(KeyCode.Keypad1))
        {
            ButtonClickTest();
        }
    }

    void ButtonClickTest()
    {
        m_tas.Play();

        // Worked example: on page 1 a click takes the else branch, which makes Text2 opaque, fades
        // Text1 to 30/255 (about 0.12) and sets page 2. The next click reverses this.
        if (own_int == 2)
        {
            Text1.GetComponent<Text>().color = new Vector4(0, 0, 0, 1);
            Text2.GetComponent<Text>().color = new Vector4(0, 0, 0, 30 / 255.0f);
            own_int--;
        }
        else
        {
            Text2.GetComponent<Text>().color = new Vector4(0, 0, 0, 1);
            Text1.GetComponent<Text>().color = new Vector4(0, 0, 0, 30 / 255.0f);
            own_int++;
        }
        // Redraws using the page number just chosen.
        this.kanji_press_control.GetComponent<kanji_press_anime>().redraw_uiKanji(own_int);
    }
}
