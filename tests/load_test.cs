/*
 * Tests load_saved_data, which reads the save and settings files on its first frame into the
 * static state of sence_control, settings and dictionary_unicode. An old-format save is converted
 * to the v2 file and deleted. The graphics-device vendor picks the lighting flag only when no
 * settings file exists. A v2 save restores progress and two key pages.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using kanji;

namespace tests
{
    public class load_test : world
    {
        /// <summary>
        /// Adds a fresh loader and runs the one frame it needs; the settings test calls it three
        /// times, and each call reads the files again.
        /// </summary>
        static void load()
        {
            add<load_saved_data>("loader");
            EngineHost.frame();
        }

        [Fact]
        public void old_save_is_read_deleted_and_rewritten_as_v2()
        {
            File.WriteAllText(kanji.sence_control.old_save_file_name,
                "{\"enterable_list\":[\"1-0\",\"1-1\",\"1-2\"],\"picked_kanji_list\":[19968],\"U\":19968,\"I\":-1,\"O\":-1,\"J\":-1,\"K\":-1,\"L\":-1}");
            add<load_saved_data>("loader");
            EngineHost.frame();
            Assert.True(kanji.sence_control.loaded_flag);
            Assert.False(File.Exists(kanji.sence_control.old_save_file_name));
            Assert.Equal(19968, kanji.dictionary_unicode.ui_dic['U']);
            var v2 = JsonUtility.FromJson<kanji.save_data>(File.ReadAllText(kanji.sence_control.save_file_name));
            Assert.Equal(new[] { "1-0", "1-1", "1-2" }, v2.enterable_list);
            // Old single-key fields map onto the v2 fields, so U becomes U1.
            Assert.Equal(19968, v2.U1);
            Assert.Equal(1, kanji.settings.no_xiaomi_huawei_flag);
        }

        [Fact]
        public void settings_file_wins_else_the_vendor_picks_the_flag()
        {
            EngineHost.graphics_device_vendor = "ARM";
            load();
            // With no settings file, an "ARM" vendor gives flag 2 and an "NVIDIA" vendor gives
            // flag 1.
            Assert.Equal(2, settings.no_xiaomi_huawei_flag);
            Assert.True(sence_control.loaded_flag);
            // Without a save, the unlocked list defaults to "1-1" then "1-0".
            Assert.Equal(new[] { "1-1", "1-0" }, sence_control.enterable_list);

            EngineHost.graphics_device_vendor = "NVIDIA";
            load();
            Assert.Equal(1, settings.no_xiaomi_huawei_flag);

            EngineHost.graphics_device_vendor = "ARM";
            File.WriteAllText(sence_control.setting_file_name,
                JsonUtility.ToJson(new setting_save_data { no_xiaomi_huawei_flag = 1, moveable_scroll_flag = true }));
            load();
            // Once a settings file exists its flag 1 wins over the "ARM" vendor.
            Assert.Equal(1, settings.no_xiaomi_huawei_flag);
            Assert.True(settings.moveable_scroll_flag);
        }

        [Fact]
        public void v2_save_restores_progress_and_both_pages()
        {
            var s = new save_data { enterable_list = new List<string> { "1-0", "1-1", "2-1" }, picked_kanji_list = new List<int> { 19968, 21475 },
                U1 = 19968, L1 = 21475, K2 = 19968, newest_chapter = 2, newest_session = 1, stage_in_the_session = 3 };
            File.WriteAllText(sence_control.save_file_name, JsonUtility.ToJson(s));
            load();
            Assert.True(sence_control.loaded_flag);
            Assert.Equal(s.enterable_list, sence_control.enterable_list);
            Assert.Equal((2, 1, 3), (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session));
            Assert.Equal(s.picked_kanji_list, dictionary_unicode.picked_kanji_list);
            Assert.Equal(s.picked_kanji_list, dictionary_unicode.original_picked_kanji_list);
            // The picked list is restored into two equal lists that are separate instances.
            Assert.NotSame(dictionary_unicode.picked_kanji_list, dictionary_unicode.original_picked_kanji_list);
            Assert.Equal((19968, -1, 21475), (dictionary_unicode.ui_page1_dic['U'], dictionary_unicode.ui_page1_dic['I'], dictionary_unicode.ui_page1_dic['L']));
            Assert.Equal((19968, -1), (dictionary_unicode.ui_page2_dic['K'], dictionary_unicode.ui_page2_dic['U']));
            // After loading, ui_dic is the page 1 dictionary itself.
            Assert.Same(dictionary_unicode.ui_page1_dic, dictionary_unicode.ui_dic);
        }
    }
}
