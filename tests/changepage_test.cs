/*
 * Tests the page switch for the slot buttons. xUnit runs the constructor afresh for each test. It
 * builds the kanji control and two page labels and fills page 1 with U = 水 and page 2 with I = 木
 * and L = 火. buttons() can then show which page is live.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using dic = kanji.dictionary_unicode;

namespace tests
{
    public class changepage_test : world
    {
        private readonly Text label1, label2;
        private readonly click_changepage changer;

        public changepage_test()
        {
            EngineHost.load_scene("1-1");
            var cam = new GameObject("Main Camera", typeof(camera));
            cam.GetComponent<camera>().enabled = false;
            var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            var asset = prefab("Prefabs/kanji_text", typeof(RectTransform), typeof(Text));
            var control = add<kanji_press_anime>("kanji_press_control", k => { k.m_kanji = asset; k.parent = canvas; });
            label1 = add<Text>("page1");
            label2 = add<Text>("page2");
            changer = add<click_changepage>("changepage", c =>
            {
                c.gameObject.AddComponent<Button>();
                c.gameObject.AddComponent<AudioSource>();
                c.kanji_press_control = control.gameObject; c.Text1 = label1.gameObject; c.Text2 = label2.gameObject;
            });
            dic.ui_page1_dic['U'] = dic.水;
            dic.ui_page2_dic['I'] = dic.木;
            dic.ui_page2_dic['L'] = dic.火;
        }

        private static string[] buttons()
        {
            // Each click_button is listed as its slot char plus its text, sorted so the order in
            // which objects are found does not matter.
            return Object.FindObjectsOfType<click_button>().Select(b => b.button_char + b.GetComponent<Text>().text).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void click_or_keypad_swaps_the_page_labels_and_slot_buttons()
        {
            kanji.sence_control.newest_chapter = 2;
            EngineHost.frame();
            Assert.Equal(new[] { "U水" }, buttons());
            changer.GetComponent<Button>().onClick.Invoke();
            EngineHost.frame();
            // ui_dic is expected to be the same page-2 dictionary object, not a copy of it.
            Assert.Same(dic.ui_page2_dic, dic.ui_dic);
            Assert.Equal(new[] { "I木", "L火" }, buttons());
            // The inactive page's label is dimmed to alpha 30/255, while the active one is opaque
            // black.
            Assert.Equal((new Color(0, 0, 0, 30 / 255f), new Color(0, 0, 0, 1)), (label1.color, label2.color));
            EngineHost.press(KeyCode.Keypad4);
            EngineHost.frames(2);
            Assert.Same(dic.ui_page1_dic, dic.ui_dic);
            Assert.Equal(new[] { "U水" }, buttons());
            Assert.Equal((new Color(0, 0, 0, 1), new Color(0, 0, 0, 30 / 255f)), (label1.color, label2.color));
        }

        [Fact]
        public void the_page_switch_is_hidden_before_chapter_2()
        {
            // newest_chapter is not raised to 2 here, so the switch stays hidden and Keypad7
            // leaves page 1 live.
            EngineHost.frame();
            Assert.False(changer.gameObject.activeSelf);
            EngineHost.press(KeyCode.Keypad7);
            EngineHost.frames(2);
            Assert.Same(dic.ui_page1_dic, dic.ui_dic);
            Assert.Equal(new[] { "U水" }, buttons());
        }
    }
}
