/*
 * Checks stage progress and saving on scene "1-3", built by the constructor with two subpass
 * checkpoints, a subpass_move_something and a player at (5, 6, 0). After exits and checkpoints are
 * passed, the tests read the sence_control counters, the dictionary_unicode lists and the JSON
 * save at sence_control.save_file_name. reload() rebuilds the scene to show what the saved stage
 * removes and where the player spawns. Progress in a session older than the newest one moves only
 * stage_in_the_old_session and writes no file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using kanji;

namespace tests
{
    public class progress_test : world
    {
        /// <summary>
        /// Character codes named after their characters, used as pick values and slot contents.
        /// </summary>
        const int 一 = 19968, 口 = 21475;
        GameObject hero, block;
        subpass[] marks;
        subpass_move_something mover;

        public progress_test()
        {
            // The builder runs on each load of "1-3", so hero, marks, block and mover always refer
            // to the newest build.
            EngineHost.register_scene("1-3", () =>
            {
                hero = player_at(new Vector3(5, 6, 0));
                marks = new[] { add<subpass>("sub1", s => s.sits = 1), add<subpass>("sub2", s => s.sits = 2) };
                block = new GameObject("block");
                var rock = new GameObject("rock");
                // The mover belongs to stage 2; once that stage is reached, a reload shows the
                // rock at (3, 4) and the block destroyed.
                mover = add<subpass_move_something>("mover", m => { m.sits = 2; m.tomoveGamObj = rock; m.todesGamObj = block; m.moveto = new Vector2(3, 4); });
            });
            EngineHost.load_scene("1-3");
            EngineHost.frame();
        }

        /// <summary>
        /// Parses the save file as save_data; File.ReadAllText throws if no file has been written.
        /// </summary>
        static save_data saved() { return JsonUtility.FromJson<save_data>(File.ReadAllText(sence_control.save_file_name)); }

        void reload()
        {
            EngineHost.load_scene("1-3");
            EngineHost.frame();
        }

        [Fact]
        public void exit_unlocks_saves_and_loads_the_target_and_the_save_loads_back()
        {
            dictionary_unicode.picked_kanji_list.AddRange(new[] { 一, 口 });
            (dictionary_unicode.ui_page1_dic['U'], dictionary_unicode.ui_page2_dic['L']) = (一, 口);
            var exit = add<pass_collision>("exit", p => p.targetSence = "1-4");
            // A collision with a non-player object neither passes the exit nor writes a save.
            exit.SendMessage("OnCollisionEnter2D", new Collision2D(block));
            Assert.False(File.Exists(sence_control.save_file_name));
            // A checkpoint passed in 1-3 must not carry into 1-4 (key 141 would move the player there).
            marks[0].SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            subpass[] next = null;
            EngineHost.register_scene("1-4", () =>
            {
                hero = player_at(new Vector3(5, 6, 0));
                next = new[] { add<subpass>("sub1", s => s.sits = 1), add<subpass>("sub2", s => s.sits = 2) };
            });
            // The player's collision loads "1-4" and writes the save; the player there stays at
            // its built position.
            exit.SendMessage("OnCollisionEnter2D", new Collision2D(hero));
            EngineHost.frame();
            Assert.Equal("1-4", SceneManager.GetActiveScene().name);
            Assert.Equal(new Vector3(5, 6, 0), hero.transform.position);
            Assert.True(next[0] && next[1]);
            // Entering a new session resets the stage counters to 0, both in memory and in the
            // save.
            Assert.Equal((0, 0, 0), (saved().stage_in_the_session, sence_control.stage_in_the_session, sence_control.stage_in_the_old_session));
            Assert.Equal(new[] { "1-1", "1-0", "1-4" }, sence_control.enterable_list);
            // The current slots and picks are copied into the original_ fields.
            Assert.Equal(一, dictionary_unicode.original_ui_dic['U']);
            Assert.Equal(new[] { 一, 口 }, dictionary_unicode.original_picked_kanji_list);

            // After in-memory progress is wiped, adding load_saved_data restores the scene list,
            // the picks and both slot pages from the save within one frame.
            sence_control.enterable_list = new List<string> { "1-1", "1-0" };
            dictionary_unicode.picked_kanji_list.Clear();
            foreach (var c in dictionary_unicode.ui_char) dictionary_unicode.ui_page1_dic[c] = dictionary_unicode.ui_page2_dic[c] = -1;
            add<load_saved_data>("loader");
            EngineHost.frame();
            Assert.Contains("1-4", sence_control.enterable_list);
            Assert.Equal(new[] { 一, 口 }, dictionary_unicode.picked_kanji_list);
            Assert.Equal((一, 口), (dictionary_unicode.ui_dic['U'], dictionary_unicode.ui_page2_dic['L']));
        }

        [Fact]
        public void a_checkpoint_saves_progress_and_the_next_load_spawns_there()
        {
            dictionary_unicode.picked_kanji_list.Add(一);
            // The player passing checkpoint 1 destroys it and records chapter 1, session 3, stage
            // 1 in memory and in the save.
            marks[0].SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            EngineHost.frame();
            Assert.False(marks[0]);
            Assert.Equal((1, 3, 1), (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session));
            Assert.Equal((3, 1, 1), (saved().newest_session, saved().stage_in_the_session, sence_control.stage_in_the_old_session));
            Assert.Equal(new[] { 一 }, dictionary_unicode.original_picked_kanji_list);
            reload();
            Assert.False(marks[0]);
            Assert.True(marks[1]);
            // After a reload the passed checkpoint stays gone, the unpassed one remains, and the
            // player spawns at the position stored under key 131.
            Assert.Equal((Vector3)sence_control.sub_position_dic[131], hero.transform.position);

            // The mover ignores the player; only a collider tagged NeedDestroy advances the stage,
            // here to 2, and writes the save.
            mover.SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            Assert.Equal(1, sence_control.stage_in_the_session);
            mover.SendMessage("OnTriggerEnter2D", new GameObject("crate", typeof(BoxCollider2D)) { tag = "NeedDestroy" }.GetComponent<BoxCollider2D>());
            Assert.Equal((2, 2, 2), (sence_control.stage_in_the_session, saved().stage_in_the_session, sence_control.stage_in_the_old_session));
            reload();
            // With stage 2 reached, a reload has the block destroyed, the rock already at (3, 4)
            // and the spawn taken from key 132.
            Assert.False(block);
            Assert.Equal(new Vector3(3, 4, 0), mover.tomoveGamObj.transform.position);
            Assert.Equal((Vector3)sence_control.sub_position_dic[132], hero.transform.position);
        }

        [Fact]
        public void replaying_an_older_session_moves_only_the_old_counter()
        {
            (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session) = (2, 1, 3);
            // Setting newest progress ahead, at chapter 2 session 1 stage 3, makes "1-3" an older
            // session.
            reload();
            // Passing stage 2 there leaves the newest counters at (2, 1, 3), raises only
            // stage_in_the_old_session to 2, and writes no file.
            marks[1].SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            Assert.Equal((2, 1, 3, 2), (sence_control.newest_chapter, sence_control.newest_session, sence_control.stage_in_the_session, sence_control.stage_in_the_old_session));
            Assert.False(File.Exists(sence_control.save_file_name));
            reload();
            // The old counter still drives the reload: both checkpoints and the block are gone,
            // and the player spawns at key 132.
            Assert.False(marks[0]);
            Assert.False(marks[1]);
            Assert.False(block);
            Assert.Equal((Vector3)sence_control.sub_position_dic[132], hero.transform.position);
        }
    }
}
