/*
 * Tests the falling-character puzzle run by kanji_eluosifangkuai_control: entering it through a
 * portal, moving and dropping pieces, and merging them into compound characters. It also covers
 * clearing lines, walls, game over, score levels, the help pause and leaving through the back
 * button. Tests either build scene 1-5 with scene() and enter through the portal, or call start()
 * to run the controller alone. Pieces are the smooth_move clones of the kanji_text prefab, and
 * positions are compared as (x, y) tuples against board cells.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static kanji.dictionary_unicode;

namespace tests
{
    public class falling_game_test : world
    {
        /// <summary>
        /// Set by controller() and scene(); start() leaves pl, cam, portal, back and the canvases
        /// null.
        /// </summary>
        kanji_eluosifangkuai_control kec;
        GameObject less, more, canv, canv_sp, final_obj;
        player pl;
        camera cam;
        kanji_enter portal;
        kanji_back back;

        // The controller on new_target with its score, preview and markers; piece > 0 makes every piece that one.
        void controller(int piece)
        {
            // Fills the first 13 entries of the shared eluosifangkuai_useable_kanji_list; with
            // piece 0 the list is left as it is.
            if (piece > 0) for (int i = 0; i < 13; i++) eluosifangkuai_useable_kanji_list[i] = piece;
            // Pieces are clones of kanji_text, and the smooth_move on them is how pieces() finds
            // them; the two score prefabs are the popups counted by popups().
            prefab("Prefabs/kanji_text", typeof(TextMesh), typeof(smooth_move));
            prefab("Prefabs/white_score", typeof(TextMesh));
            prefab("Prefabs/red_score", typeof(TextMesh));
            // less1500 is expected on at the start and more1500 once the score reaches 1000.
            less = new GameObject("less1500");
            more = new GameObject("more1500");
            var score = new GameObject("score", typeof(TextMesh));
            var pre = new GameObject("pre_kanji", typeof(TextMesh));
            // The AudioSource and fields are set in add's setup hook, before the controller's
            // first frame.
            kec = add<kanji_eluosifangkuai_control>("new_target", c =>
            {
                c.gameObject.AddComponent<AudioSource>();
                c.obj_score = score; c.pre_kanji = pre; c.less1500 = less; c.more1500 = more;
            });
        }

        // The game run straight from the controller, as kanji_enter starts it.
        void start(int piece)
        {
            controller(piece);
            // The frame before new_game lets the controller start up, and the one after lets the
            // first piece appear, so tests can read current() at once.
            EngineHost.frame();
            kec.new_game();
            EngineHost.frame();
        }

        // Scene 1-5: player, camera, portal 目 with 木 in slot U, the game canvas with its buttons, back button.
        void scene(int piece = 0)
        {
            // 1-5 is loaded before anything is added, so every object built here belongs to that
            // scene.
            EngineHost.load_scene("1-5");
            controller(piece);
            pl = add<player>("player", c =>
            {
                var g = c.gameObject;
                g.AddComponent<Rigidbody2D>(); g.AddComponent<SpriteRenderer>(); g.AddComponent<BoxCollider2D>();
                for (int i = 0; i < 3; i++) g.AddComponent<AudioSource>();
            });
            cam = add<camera>("Main Camera", c =>
            {
                c.cam = c.gameObject.AddComponent<Camera>(); c.briSatConShader = new Shader("bri_sat_con"); c.target = pl.transform;
            }, "MainCamera");
            canv = new GameObject("canvas");
            canv_sp = new GameObject("canvas_sp");
            // canv_sp starts hidden and holds the left, right and down buttons; the game is
            // expected to show it once pieces fall.
            canv_sp.SetActive(false);
            foreach (var t in new[] { typeof(eluosifangkuai_left), typeof(eluosifangkuai_right), typeof(eluosifangkuai_down) })
                new GameObject(t.Name, t).transform.SetParent(canv_sp.transform);
            portal = add<kanji_enter>("portal", c =>
            {
                c.gameObject.AddComponent<TextMesh>();
                // The portal starts as 目 and holds every object it switches when the game starts.
                c.original_kanji_unicode = 目; c.player_gameobj = pl.gameObject; c.m_canv = canv; c.m_canv_sp = canv_sp;
                c.new_target = kec.gameObject; c.m_camera = cam.gameObject; c.m_eluosifangkuai_control = kec.gameObject;
            });
            // Slot U holds 木, so enter() combines it with the portal's 目, which the first test
            // expects to read 相.
            ui_page1_dic['U'] = 木;
            add<kanji_press_anime>("keys", c =>
            {
                // to_asset turns these built objects into prefab assets for kanji_press_anime.
                c.m_kanji = EngineHost.to_asset(new GameObject("kanji", typeof(RectTransform), typeof(Text)));
                c.m_kanji_small = EngineHost.to_asset(new GameObject("kanji_small", typeof(Text)));
                c.m_tianzige = EngineHost.to_asset(new GameObject("tianzige"));
            });
            final_obj = add<up>("final").gameObject;
            var sound = new GameObject("sound", typeof(AudioSource));
            // back gets the references it restores on leaving: player, camera, canvases, sound,
            // score markers and final_obj.
            back = add<kanji_back>("back", c =>
            {
                c.gameObject.AddComponent<Button>();
                c.player_gameobj = pl.gameObject; c.m_canv = canv; c.m_canv_sp = canv_sp; c.m_camera = cam.gameObject;
                c.m_adsoc = sound; c.m_eluosifangkuai_control = kec.gameObject; c.less1500 = less; c.more1500 = more; c.final_obj = final_obj;
            });
            EngineHost.frame();
        }

        // The player steps on the portal and presses slot U (keypad 8): 目 + 木.
        void enter()
        {
            // The trigger enters first, so the key press that follows is made while the player
            // stands on the portal.
            portal.SendMessage("OnTriggerEnter2D", pl.GetComponent<BoxCollider2D>());
            EngineHost.press(KeyCode.Keypad8);
            EngineHost.frame();
        }

        static smooth_move[] pieces() => UnityEngine.Object.FindObjectsOfType<smooth_move>();
        /// <summary>
        /// The last smooth_move that FindObjectsOfType returns is taken as the falling piece; the
        /// result is null when none exist.
        /// </summary>
        static smooth_move current() => pieces().LastOrDefault();
        static string text(Component c) => c.GetComponent<TextMesh>().text;
        static (float, float) at(Component c) => (c.transform.position.x, c.transform.position.y);
        /// <summary>
        /// Counts score popups by the clone name Instantiate gives, such as white_score(Clone).
        /// </summary>
        static int popups(string name) => UnityEngine.Object.FindObjectsOfType<TextMesh>().Count(t => t.name == name + "(Clone)");
        string score() => text(kec.obj_score.transform);

        // A new piece at the spawn cell (3, 8) after p.
        static bool spawned(smooth_move p) => current() != p && at(current()) == (16.5f, 7.5f);

        /// <summary>
        /// Each key gets its own frame so the controller sees one press at a time.
        /// </summary>
        static void key(KeyCode k)
        {
            EngineHost.press(k);
            EngineHost.frame();
        }

        /// <summary>
        /// Stops as soon as done() holds or after max frames, raising no error either way; the
        /// checks that follow catch a timeout.
        /// </summary>
        static void until(Func<bool> done, int max)
        {
            for (int n = 0; n < max && !done(); n++) EngineHost.frame();
        }

        // Moves the current piece `rights` columns right, drops it, and waits for the next piece.
        static smooth_move drop(int rights = 0)
        {
            // The piece is captured before the keys because a merge may destroy it; callers
            // compare it with null, which Unity's == reports for a destroyed object.
            var p = current();
            for (int i = 0; i < rights; i++) key(KeyCode.RightArrow);
            key(KeyCode.DownArrow);
            // Allows up to 200 frames for the next piece to appear at the spawn cell, plus one
            // frame so it can take input.
            until(() => spawned(p), 200);
            EngineHost.frame();
            return p;
        }

        /// <summary>
        /// Writes the private score field through reflection; the shown text changes only with the
        /// next scoring, so 990 plus 10 then reads 1000.
        /// </summary>
        void set_score(int value) =>
            typeof(kanji_eluosifangkuai_control).GetField("score", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(kec, value);

        [Fact]
        public void combination_at_the_portal_starts_the_game_and_back_leaves_it()
        {
            scene();
            // The velocity is set to show that entering stops the player as well as moving it to
            // (12.5, -0.5).
            pl.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 1);
            enter();
            Assert.Equal(new Vector3(12.5f, -0.5f, 0), pl.transform.position);
            Assert.Equal(Vector2.zero, pl.GetComponent<Rigidbody2D>().velocity);
            Assert.False(canv.activeSelf);
            Assert.Same(kec.transform, cam.target);
            Assert.Equal("相", text(portal));
            Assert.Equal(相, environment_kanji);
            Assert.Equal("0", score());
            Assert.True(less.activeSelf);
            Assert.False(more.activeSelf);
            // No piece falls for 95 frames after entering, and late_environment_kanji has become 相
            // by then; six frames later the buttons show and the first piece sits at the spawn
            // cell.
            EngineHost.frames(95);
            Assert.Equal(相, late_environment_kanji);
            Assert.Empty(pieces());
            EngineHost.frames(6);
            Assert.True(canv_sp.activeSelf);
            var p = current();
            Assert.Equal((16.5f, 7.5f), at(p));

            EngineHost.frame();
            // Presses a canv_sp button the way a pointer would.
            void button<T>() where T : EventTrigger => canv_sp.GetComponentInChildren<T>().OnPointerDown(new PointerEventData(null));
            button<eluosifangkuai_left>();
            // Left moves the piece one column within 10 frames. Two rights and down then land it
            // at (17.5, -0.5), one right of the spawn column, and a new piece follows.
            EngineHost.frames(10);
            Assert.Equal((15.5f, 7.5f), at(p));
            button<eluosifangkuai_right>();
            button<eluosifangkuai_right>();
            button<eluosifangkuai_down>();
            EngineHost.frames(40);
            Assert.Equal((17.5f, -0.5f), at(p));
            var next = current();
            Assert.NotSame(p, next);

            // Leaving puts the player at (-17.5, 3) with the camera on it and hides both canvases.
            // canv returns after 101 frames, the next piece is expected one row below spawn, and
            // final_obj stays at y 0 with a score under 1000.
            back.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new Vector3(-17.5f, 3f, 0), pl.transform.position);
            Assert.Same(pl.transform, cam.target);
            Assert.False(canv_sp.activeSelf);
            Assert.False(canv.activeSelf);
            EngineHost.frames(101);
            Assert.True(canv.activeSelf);
            Assert.Equal((16.5f, 6.5f), at(next));
            Assert.Equal(0f, final_obj.transform.position.y);
        }

        [Fact]
        public void pieces_merge_sideways_into_the_right_cell_and_down_into_the_lower_one()
        {
            start(木);
            // a lands in the spawn column and b one column right of it. a merges sideways into b's
            // cell, so a is destroyed and b reads 林 in dark grey for 10 points.
            var a = drop();
            var b = drop(1);
            Assert.True(a == null);
            Assert.Equal("林", text(b));
            Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.9f), b.GetComponent<TextMesh>().color);
            Assert.Equal("10", score());
            // c, dropped on top of b, merges down into it: b becomes 森 and the score rises by 25
            // to 35, with two white popups in all. b settles on the floor within 40 frames.
            var c = drop(1);
            Assert.True(c == null);
            Assert.Equal("森", text(b));
            Assert.Equal("35", score());
            Assert.Equal(2, popups("white_score"));
            EngineHost.frames(40);
            Assert.Equal((17.5f, -0.5f), at(b));
        }

        [Fact]
        public void three_merged_in_a_row_or_column_clear_and_what_is_above_falls()
        {
            start(艹);
            // Three 艹 are stacked in the spawn column, top being the highest, then two go one
            // column right. These score 20 and leave four pieces, the falling one included.
            drop(); drop();
            var top = drop();
            drop(1); drop(1);
            Assert.Equal("20", score());
            Assert.Equal(4, pieces().Length);
            // Two more, two columns right, bring the score to 60 with three red popups, leaving
            // only top and the falling piece. top then falls to the floor within 30 frames.
            drop(2); drop(2);
            Assert.Equal("60", score());
            Assert.Equal(3, popups("red_score"));
            Assert.Equal(new[] { top, current() }, pieces());
            EngineHost.frames(30);
            Assert.Equal((16.5f, -0.5f), at(top));

            // Six drops one column right add 60 more for 120 and three more red popups, again
            // leaving top and the falling piece.
            for (int i = 0; i < 6; i++) drop(1);
            Assert.Equal("120", score());
            Assert.Equal(6, popups("red_score"));
            Assert.Equal(new[] { top, current() }, pieces());
        }

        [Fact]
        public void walls_floor_and_other_pieces_stop_a_piece()
        {
            start(王);
            var a = current();
            // From x 16.5, four left presses stop at 13.5, so the fourth is refused; six rights
            // stop at 18.5, five columns on, so the board spans x 13.5 to 18.5.
            for (int i = 0; i < 4; i++) key(KeyCode.LeftArrow);
            EngineHost.frames(20);
            Assert.Equal(13.5f, a.transform.position.x);
            for (int i = 0; i < 6; i++) key(KeyCode.RightArrow);
            EngineHost.frames(30);
            Assert.Equal(18.5f, a.transform.position.x);
            // Left alone, a falls to the floor at (18.5, -0.5); b, moved two right from spawn,
            // stops on a at y 0.5.
            until(() => spawned(a), 600);
            Assert.Equal((18.5f, -0.5f), at(a));

            var b = drop(2);
            EngineHost.frames(30);
            Assert.Equal((18.5f, 0.5f), at(b));

            var c = current();
            // c moves one right and falls to y 0.5 beside b. The second right is blocked by b, so
            // c stays at x 17.5 and then settles on the floor.
            key(KeyCode.RightArrow);
            until(() => c.transform.position.y == 0.5f, 600);
            key(KeyCode.RightArrow);
            key(KeyCode.DownArrow);
            EngineHost.frames(10);
            Assert.Equal((17.5f, 0.5f), at(c));
            until(() => spawned(c), 150);
            Assert.Equal((17.5f, -0.5f), at(c));
        }

        [Fact]
        public void a_piece_stuck_at_the_spawn_ends_the_game()
        {
            start(王);
            // Nine 王 pieces stay separate and fill the spawn column from y -0.5 up to 7.5, so the
            // last cannot move and no tenth piece appears.
            for (int i = 0; i < 9; i++) drop();
            var last = current();
            key(KeyCode.LeftArrow);
            EngineHost.frames(20);
            Assert.Equal(9, pieces().Length);
            Assert.Equal((16.5f, 7.5f), at(last));
        }

        [Fact]
        public void score_levels_set_marker_and_fall_speed_and_the_final_object_floats_when_leaving_past_1000()
        {
            scene(艹);
            enter();
            until(() => current() != null, 200);
            EngineHost.frame();
            // 990 plus the 10 from the next two drops reads 1000 and swaps the markers; the piece
            // then left to fall alone is expected to settle at y 0.5.
            set_score(990);
            drop(); drop();
            Assert.Equal("1000", score());
            Assert.True(more.activeSelf);
            Assert.False(less.activeSelf);
            var p = current();
            until(() => spawned(p), 200);
            Assert.Equal((16.5f, 0.5f), at(p));

            // At 1500 the next piece left alone settles at y 1.5 instead.
            set_score(1490);
            drop();
            Assert.Equal("1500", score());
            p = current();
            until(() => spawned(p), 200);
            Assert.Equal((16.5f, 1.5f), at(p));

            // Leaving with a score past 1000 lifts final_obj above 0.9 within 100 frames.
            back.GetComponent<Button>().onClick.Invoke();
            EngineHost.frames(100);
            Assert.True(final_obj.transform.position.y > 0.9f);
        }

        [Fact]
        public void help_pauses_the_game_until_its_panel_is_closed()
        {
            start(王);
            var panel = new GameObject("help_panel", typeof(Button));
            panel.SetActive(false);
            var close = panel.AddComponent<end_help1_5>();
            close.m_eluosifangkuai_control = kec.gameObject;
            var help = add<help1_5>("help", c =>
            {
                c.gameObject.AddComponent<Button>();
                c.m_adsoc = new GameObject("sound", typeof(AudioSource)); c.m_eluosifangkuai_control = kec.gameObject; c.help_obj = panel;
            });
            EngineHost.frame();
            var p = current();
            // With help open, keys and 100 frames leave the piece at the spawn cell. Closing the
            // panel resumes play, so one left and 80 frames move it one column left and one row
            // down.
            help.GetComponent<Button>().onClick.Invoke();
            key(KeyCode.LeftArrow);
            key(KeyCode.DownArrow);
            EngineHost.frames(100);
            Assert.True(panel.activeSelf);
            Assert.Equal((16.5f, 7.5f), at(p));

            panel.GetComponent<Button>().onClick.Invoke();
            Assert.False(panel.activeSelf);
            key(KeyCode.LeftArrow);
            EngineHost.frames(80);
            Assert.Equal((15.5f, 6.5f), at(p));
        }
    }
}
