/*
 * Checks two choice buttons and the save and load round trip of their settings. Each button sets a
 * static value in settings and shows only its own object from the group it is given. After save
 * writes the values, they are overwritten by hand so that load_saved_data's first frame has to
 * restore them. The base class gives each test an empty save folder.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using kanji;

namespace tests
{
    public class settings_test : world
    {
        [Fact]
        public void choices_switch_and_the_saved_setting_is_read_back_at_start()
        {
            var shown = Enumerable.Range(0, 3).Select(i => new GameObject("light " + i)).ToList();
            var stick = Enumerable.Range(0, 2).Select(i => new GameObject("stick " + i)).ToList();
            stick[1].SetActive(false);
            // The gobs lists double as the state the clicks must switch: index 2 of three lights,
            // and index 1 of two sticks.
            var light2 = add<click_select_guangying>("light2", c => { c.targetNum = 2; c.gobs = shown; });
            var stick_on = add<click_select_yaogan>("stick_on", c => { c.targetNum = true; c.gobs = stick; });
            var save = add<save_setting>("save");
            EngineHost.frame();
            light2.SendMessage("OnMouseDown");
            stick_on.SendMessage("OnMouseDown");
            Assert.Equal(2, settings.no_xiaomi_huawei_flag);
            Assert.Equal(new[] { false, false, true }, shown.Select(g => g.activeSelf));
            Assert.True(settings.moveable_scroll_flag);
            Assert.Equal(new[] { false, true }, stick.Select(g => g.activeSelf));
            save.SendMessage("OnMouseDown");

            // The values are changed away from the saved ones, so the assertions that follow can
            // pass only if they were read from the save.
            settings.no_xiaomi_huawei_flag = 1;
            settings.moveable_scroll_flag = false;
            add<load_saved_data>("loader");
            EngineHost.frame();
            Assert.Equal(2, settings.no_xiaomi_huawei_flag);
            Assert.True(settings.moveable_scroll_flag);
        }
    }
}
