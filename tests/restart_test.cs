/*
 * Checks each way a level restarts, against state the constructor sets: picks 一 and 口 with only 一
 * in the original list, and slots page1 'U' 一, page1 'I' 口, page2 'U' 口. The restarts covered are
 * falling into death, retry, back to "0", the door in "0" and burning. A restart keeps slots whose
 * code is in the original list, clears the others, and resets picked_kanji_list to a separate copy
 * of the original list. return_back instead carries the picks forward into the original list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using kanji;

namespace tests
{
    public class restart_test : world
    {
        const int 一 = 19968, 口 = 21475;
        /// <summary>
        /// Build count per scene name, raised by each registered builder.
        /// </summary>
        readonly Dictionary<string, int> builds = new Dictionary<string, int>();
        GameObject hero;

        public restart_test()
        {
            dictionary_unicode.original_picked_kanji_list.Add(一);
            dictionary_unicode.picked_kanji_list.AddRange(new[] { 一, 口 });
            (dictionary_unicode.ui_page1_dic['U'], dictionary_unicode.ui_page1_dic['I'], dictionary_unicode.ui_page2_dic['U']) = (一, 口, 口);
            foreach (var name in new[] { "0", "1-1", "1-2" })
                EngineHost.register_scene(name, () => { builds[name] = builds.GetValueOrDefault(name) + 1; hero = name == "0" ? new GameObject("player") { tag = "Player" } : player_at(Vector3.zero); });
            // Loading "1-1" here counts as its first build.
            EngineHost.load_scene("1-1");
        }

        /// <summary>
        /// Checks that the scene is active and was built the given number of times, not counting
        /// the constructor's build of "1-1", and that slots and picks match the original state.
        /// </summary>
        void assert_restored(string scene, int loads = 1)
        {
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.Equal(loads, builds[scene] - (scene == "1-1" ? 1 : 0));
            Assert.Equal((一, -1, -1), (dictionary_unicode.ui_page1_dic['U'], dictionary_unicode.ui_page1_dic['I'], dictionary_unicode.ui_page2_dic['U']));
            Assert.Equal(new[] { 一 }, dictionary_unicode.picked_kanji_list);
            // The pick list must be a separate list, so that later picks leave the original
            // untouched.
            Assert.NotSame(dictionary_unicode.original_picked_kanji_list, dictionary_unicode.picked_kanji_list);
        }

        /// <summary>
        /// Adds a component of type T on a new object that also carries a Button and an
        /// AudioSource.
        /// </summary>
        static T ui<T>() where T : Component
        {
            return add<T>(typeof(T).Name, c => { c.gameObject.AddComponent<Button>(); c.gameObject.AddComponent<AudioSource>(); });
        }

        [Fact]
        public void death_restores_slots_and_picks_and_reloads()
        {
            var pit = add<death>("pit");
            EngineHost.frame();
            // A collider that is not the player's leaves the level as it is.
            pit.SendMessage("OnTriggerEnter2D", new GameObject("rock", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>());
            EngineHost.frame();
            Assert.Equal(1, builds["1-1"]);
            pit.SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            EngineHost.frame();
            assert_restored("1-1");
        }

        [Fact]
        public void retry_counts_clicks_only_after_2_seconds()
        {
            dictionary_unicode.environment_kanji = 口;
            var retry = ui<click_retry>().GetComponent<Button>();
            // After 99 frames the first click is ignored and the button stays enabled; one frame
            // later a click disables it and restarts the level.
            EngineHost.frames(99);
            retry.onClick.Invoke();
            EngineHost.frame();
            Assert.Equal(1, builds["1-1"]);
            Assert.True(retry.enabled);
            retry.onClick.Invoke();
            Assert.False(retry.enabled);
            EngineHost.frame();
            assert_restored("1-1");
            // The restart also sets both environment character fields to -1.
            Assert.Equal((-1, -1), (dictionary_unicode.environment_kanji, dictionary_unicode.late_environment_kanji));
        }

        [Fact]
        public void back_goes_to_0_and_pass_in_0_to_1_1()
        {
            (sence_control.be_entrance_flag, sence_control.stage_in_the_old_session) = (false, 2);
            // Besides restoring, back sets be_entrance_flag to true and stage_in_the_old_session
            // to 0, both set to other values just before.
            var back = ui<click_back>();
            EngineHost.frame();
            back.GetComponent<Button>().onClick.Invoke();
            EngineHost.frame();
            assert_restored("0");
            Assert.Equal((true, 0), (sence_control.be_entrance_flag, sence_control.stage_in_the_old_session));

            // A pick made in "0" is dropped again when the door loads "1-1".
            dictionary_unicode.picked_kanji_list.Add(口);
            var door = add<pass_in_0>("door");
            door.SendMessage("OnCollisionEnter2D", new Collision2D(hero));
            EngineHost.frame();
            assert_restored("1-1");
        }

        [Fact]
        public void return_back_keeps_the_picks_and_the_player_appears_at_the_exit()
        {
            sence_control.stage_in_the_old_session = 2;
            var gate = add<return_back>("gate", r => r.targetSence = "1-2");
            gate.SendMessage("OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
            EngineHost.frame();
            // Two frames are stepped before the scene and the player position are checked.
            EngineHost.frame();
            Assert.Equal("1-2", SceneManager.GetActiveScene().name);
            // Unlike a restart, both picks become the original list.
            Assert.Equal(new[] { 一, 口 }, dictionary_unicode.original_picked_kanji_list);
            Assert.Equal((false, 0), (sence_control.be_entrance_flag, sence_control.stage_in_the_old_session));
            Assert.Equal((Vector3)sence_control.exit_position_dic["1-2"], hero.transform.position);
        }

        [Fact]
        public void burning_to_nothing_restarts_the_level()
        {
            EngineHost.frame();
            hero.GetComponent<player>().startRayRan();
            // 110 frames after burning starts, the level is still on its first build; within ten
            // more frames it has restarted with be_entrance_flag set.
            EngineHost.frames(110);
            Assert.Equal(1, builds["1-1"]);
            EngineHost.frames(10);
            assert_restored("1-1");
            Assert.True(sence_control.be_entrance_flag);
        }
    }
}
