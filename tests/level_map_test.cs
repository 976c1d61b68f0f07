/*
 * Tests the level map: one load_saved_data run reads the save and settings files, then go_to_sence
 * buttons for levels not in the unlocked list are destroyed. The select_guangying and
 * select_yaogan choices matching the stored settings stay active, and the others are hidden. A
 * click reaches a button only through OnMouseDown and takes effect on the next frame.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using kanji;

namespace tests
{
    public class level_map_test : world
    {
        /// <summary>
        /// Creates a go_to_sence button named after its target scene.
        /// </summary>
        static go_to_sence button(string target) { return add<go_to_sence>("to " + target, b => b.targetSence = target); }

        [Fact]
        public void map_keeps_unlocked_levels_and_the_stored_choices()
        {
            // Files are written before the loader exists because the loader reads them on its
            // first frame.
            File.WriteAllText(sence_control.save_file_name, JsonUtility.ToJson(new save_data { enterable_list = new List<string> { "1-0", "1-1", "1-2" } }));
            File.WriteAllText(sence_control.setting_file_name, JsonUtility.ToJson(new setting_save_data { no_xiaomi_huawei_flag = 2, moveable_scroll_flag = true }));
            add<load_saved_data>("loader");
            var open = button("1-2");
            var locked = button("2-1");
            var tip = add<hint>("hint");
            var g1 = add<select_guangying>("g1", s => s.targetNum = 1);
            var g2 = add<select_guangying>("g2", s => s.targetNum = 2);
            var y0 = add<select_yaogan>("y0", s => s.targetNum = false);
            var y1 = add<select_yaogan>("y1", s => s.targetNum = true);
            EngineHost.frame();
            Assert.False(locked);
            // With 1-2 unlocked, the hint is destroyed, while with only the default levels (second
            // test) it stays.
            Assert.False(tip);
            Assert.True(open);
            // The stored flag 2 keeps g2 and the stored true scroll flag keeps y1, and the other
            // choice of each pair is hidden.
            Assert.Equal((false, true), (g1.gameObject.activeSelf, g2.gameObject.activeSelf));
            Assert.Equal((false, true), (y0.gameObject.activeSelf, y1.gameObject.activeSelf));
            open.SendMessage("OnMouseDown");
            EngineHost.frame();
            Assert.Equal("1-2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void a_click_before_the_load_does_nothing_and_go_to_sence01_goes_at_once()
        {
            var first = button("1-1");
            var locked = button("1-2");
            var tip = add<hint>("hint");
            var direct = add<go_to_sence01>("to 0-1", b => b.targetSence = "0-1");
            // A click before any load leaves the active scene name empty.
            first.SendMessage("OnMouseDown");
            EngineHost.frame();
            Assert.Equal("", SceneManager.GetActiveScene().name);
            Assert.True(locked);
            // With no files, the default unlocked list ("1-1", "1-0" as the load tests show)
            // removes the 1-2 button.
            add<load_saved_data>("loader");
            EngineHost.frame();
            Assert.False(locked);
            Assert.True(tip);
            Assert.True(first);
            // go_to_sence01 changes scene on its click without checking the unlocked list.
            direct.SendMessage("OnMouseDown");
            EngineHost.frame();
            Assert.Equal("0-1", SceneManager.GetActiveScene().name);
        }
    }
}
