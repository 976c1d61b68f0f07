/*
 * Builds a playable kanji level in code and checks how pressed kanji combine. kanji_level.level
 * loads the scene, fills the page-1 slots, creates the player, camera and kanji_press_anime, and
 * runs one frame. Tests then press keypad keys or slot buttons and read the queue row and counts
 * of drawn images.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using dic = kanji.dictionary_unicode;

namespace tests
{
    // A level as scene "1-1" holds it: the player with hidden wings, the "Main Camera", and
    // kanji_press_anime with its prefabs, slot canvas and the given page-1 slots.
    public abstract class kanji_level : world
    {
        protected kanji_press_anime control;
        protected player hero;
        protected Rigidbody2D body;
        protected GameObject wings;

        /// <summary>
        /// slots and codes pair by index, so slots needs at least as many characters as codes;
        /// setup runs last so it can override fields such as max_num.
        /// </summary>
        protected void level(string slots, int[] codes, Action<kanji_press_anime> setup = null)
        {
            EngineHost.load_scene("1-1");
            for (int i = 0; i < codes.Length; i++) dic.ui_page1_dic[slots[i]] = codes[i];
            hero = add<player>("player", p =>
            {
                p.gameObject.AddComponent<Rigidbody2D>();
                p.gameObject.AddComponent<SpriteRenderer>();
                p.gameObject.AddComponent<BoxCollider2D>();
                for (int i = 0; i < 3; i++) p.gameObject.AddComponent<AudioSource>();
                // The wings start hidden; the first test expects a 羽 combination to show them.
                p.wings = wings = new GameObject("wings", typeof(SpriteRenderer), typeof(wings_code));
                wings.SetActive(false);
                wings.transform.SetParent(p.transform);
            }, "Player");
            body = hero.GetComponent<Rigidbody2D>();
            add<camera>("Main Camera", c =>
            {
                c.cam = c.gameObject.AddComponent<Camera>();
                c.target = hero.transform;
                c.briSatConShader = new Shader("BriSatCon");
            }, "MainCamera");
            var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
            control = add<kanji_press_anime>("kanji_press_control", k =>
            {
                k.m_kanji = ui("kanji", typeof(Text));
                k.m_kanji_small = ui("kanji_small", typeof(Text));
                k.m_tianzige = ui("tianzige", typeof(Image));
                k.m_mask = ui("mask", typeof(Image));
                k.parent = canvas;
                k.m_player = hero.gameObject;
                k.wings_object = wings;
                setup?.Invoke(k);
            });
            // One frame lets the new objects run their startup before any key is pressed.
            EngineHost.frame();
        }

        static GameObject ui(string name, Type type) { return EngineHost.to_asset(new GameObject(name, typeof(RectTransform), type)); }

        /// <summary>
        /// Each key press is followed by one frame, so its effect is in place for the next assert.
        /// </summary>
        protected static void press(KeyCode key) { EngineHost.press(key); EngineHost.frame(); }

        // The queue row as drawn, left to right.
        protected static string row()
        {
            return string.Concat(UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.name.StartsWith("kanji_small"))
                .OrderBy(t => t.transform.position.x).Select(t => t.text));
        }

        /// <summary>
        /// Names are matched by prefix because instantiated copies carry a suffix after the
        /// prefab's name.
        /// </summary>
        protected static int count(string name) { return UnityEngine.Object.FindObjectsOfType<Image>().Count(i => i.name.StartsWith(name)); }
    }

    public class combine_test : kanji_level
    {
        [Fact]
        public void keys_and_slot_buttons_combine_into_a_row_with_cooldown_masks_cleared_after_100_steps()
        {
            level("UIO", new[] { dic.一, dic.口, dic.习 });
            press(KeyCode.Keypad8);
            Assert.Equal("一", row());
            // An empty slot's key queues nothing, so 一 and 口 still meet.
            press(KeyCode.Keypad6);
            press(KeyCode.Keypad9);
            Assert.Equal("日", row());
            Assert.Equal(1, count("tianzige"));

            var slot = UnityEngine.Object.FindObjectsOfType<click_button>().Single(b => b.button_char == 'O');
            // Two presses on the O slot give 习 and 习, which combine to 羽, add a second tianzige
            // and show the wings.
            slot.OnPointerDown(new PointerEventData(null));
            EngineHost.frame();
            slot.OnPointerDown(new PointerEventData(null));
            EngineHost.frame();
            Assert.Equal("日羽", row());
            Assert.Equal(2, count("tianzige"));
            Assert.True(wings.activeSelf);
            var mask = Assert.Single(UnityEngine.Object.FindObjectsOfType<mask_code>());
            Assert.Equal(1010f, mask.transform.position.x);
            EngineHost.frames(10);
            Assert.Equal(0.967f, mask.GetComponent<Image>().fillAmount, 3);

            // The row and its boxes are still there at step 100 and are cleared one frame later;
            // Keypad9 then starts a fresh row with 口.
            EngineHost.frames(90);
            Assert.Equal("日羽", row());
            EngineHost.frame();
            Assert.Equal("", row());
            Assert.Equal(0, count("tianzige") + count("mask"));
            press(KeyCode.Keypad9);
            Assert.Equal("口", row());
        }

        [Fact]
        public void environment_first_then_three_parts_then_two_else_queued_and_a_full_row_drops_its_oldest()
        {
            // With room for four, 羊 and 习 are queued side by side, and a second 习 turns the three
            // into 翔.
            level("UIOJ", new[] { dic.羊, dic.习, dic.一, dic.口 }, k => k.max_num = 4);
            press(KeyCode.Keypad8);
            press(KeyCode.Keypad9);
            Assert.Equal("羊习", row());
            press(KeyCode.Keypad9);
            Assert.Equal("翔", row());
            press(KeyCode.Keypad5);
            // With 口 set as the environment kanji, the pressed 口 is expected to become 吕 rather
            // than join 一 into 日.
            dic.late_environment_kanji = dic.口;
            press(KeyCode.Keypad6);
            Assert.Equal("翔一吕", row());
            press(KeyCode.Keypad8);
            Assert.Equal("翔一吕羊", row());
            // 羊 and 习 alone form nothing, so 习 is queued and the full row drops 翔 from its left.
            press(KeyCode.Keypad9);
            Assert.Equal("一吕羊习", row());
        }
    }
}
