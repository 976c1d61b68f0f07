/*
 * Checks the reset button on scene "0". Holding the mouse on clear fades four masks one after
 * another. Holding long enough deletes the save file, restores default progress and reloads "0".
 * Releasing early fades the masks back and keeps everything. The scene builder counts builds so
 * that a reload can be detected.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using kanji;

namespace tests
{
    public class reset_progress_test : world
    {
        clear button;
        SpriteRenderer[] masks;
        int builds;

        public reset_progress_test()
        {
            EngineHost.register_scene("0", () =>
            {
                builds++;
                // Four sprite masks; their alpha shows how far the hold has progressed.
                masks = Enumerable.Range(1, 4).Select(i => new GameObject("mask" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
                button = add<clear>("clear", c =>
                {
                    c.gameObject.AddComponent<AudioSource>();
                    (c.mask1, c.mask2, c.mask3, c.mask4) = (masks[0].gameObject, masks[1].gameObject, masks[2].gameObject, masks[3].gameObject);
                });
            });
            EngineHost.load_scene("0");
            EngineHost.frame();
        }

        /// <summary>
        /// Returns the current alpha of each mask, in order.
        /// </summary>
        float[] alphas() { return masks.Select(m => m.color.a).ToArray(); }

        [Fact]
        public void holding_past_4_deletes_the_save_and_resets_progress()
        {
            sence_control.enterable_list.Add("1-2");
            dictionary_unicode.picked_kanji_list.Add(19968);
            dictionary_unicode.original_picked_kanji_list.Add(19968);
            dictionary_unicode.ui_page1_dic['U'] = 19968;
            dictionary_unicode.ui_page2_dic['L'] = 19968;
            (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session, sence_control.stage_in_the_old_session) = (2, 3, 1, 2);
            // Writes the progress set above to disk so that its deletion can be checked.
            write_save_file.do_write_file();
            button.SendMessage("OnMouseDown");
            EngineHost.frames(100);
            // After 100 frames the first mask is clear, the second is at 0.82 and the last two are
            // untouched, each rounded to three places.
            Assert.Equal(new[] { 0f, 0.82f, 1f, 1f }, alphas().Select(a => (float)System.Math.Round(a, 3)));
            EngineHost.frames(240);
            Assert.False(File.Exists(sence_control.save_file_name));
            // After 340 frames the defaults are back: only scenes "1-1" and "1-0", empty pick
            // lists, every slot at -1 and counters at (1, 1, 0, 0).
            Assert.Equal(new[] { "1-1", "1-0" }, sence_control.enterable_list);
            Assert.Empty(dictionary_unicode.picked_kanji_list);
            Assert.Empty(dictionary_unicode.original_picked_kanji_list);
            Assert.All(dictionary_unicode.ui_char, c => Assert.Equal((-1, -1), (dictionary_unicode.ui_page1_dic[c], dictionary_unicode.ui_page2_dic[c])));
            Assert.Equal((1, 1, 0, 0), (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session, sence_control.stage_in_the_old_session));
            // A second build shows that the scene was reloaded.
            Assert.Equal(2, builds);
            Assert.Equal("0", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void released_early_it_unwinds_and_keeps_the_save()
        {
            write_save_file.do_write_file();
            button.SendMessage("OnMouseDown");
            EngineHost.frames(200);
            // After 200 frames the second mask is fully clear.
            Assert.Equal(0f, alphas()[1]);
            button.SendMessage("OnMouseUp");
            EngineHost.frames(130);
            // 130 frames after release every mask is back at full alpha, the file is kept and the
            // scene was not rebuilt.
            Assert.Equal(new[] { 1f, 1f, 1f, 1f }, alphas());
            Assert.True(File.Exists(sence_control.save_file_name));
            Assert.Equal(1, builds);
        }
    }
}
