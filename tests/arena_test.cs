/*
 * Builds the arena scene by hand and drives it through EngineHost with key presses and frames.
 * part, player_obj, enemy and arena assemble the objects: a player whose own script is off, a
 * camera, the four enemy prefabs registered as resources, the clone templates and a
 * kanji_press_anime25 on a canvas. Each test then fills the static tables imported from
 * kanji.dictionary_unicode (ui_dic25, ui_page1_dic, late_environment_kanji), usually one frame
 * after building. It checks the outcome through the row of Text objects, counts of spawned
 * objects, positions and the health-bar images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static kanji.dictionary_unicode;

namespace tests
{
    public class arena_test : world
    {
        /// <summary>
        /// Every sub-object in these tests is made here, so its transform is parented under the
        /// given object and it moves with it.
        /// </summary>
        internal static GameObject part(GameObject parent, string name, params Type[] types)
        {
            var g = new GameObject(name, types);
            g.transform.SetParent(parent.transform);
            return g;
        }

        /// <summary>
        /// Compares by distance, with a tolerance of 0.01 world units: (1, 0, 0) against (1.005, 0,
        /// 0) passes, while (1.02, 0, 0) fails.
        /// </summary>
        internal static void near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}"); }

        /// <summary>
        /// A template rather than a scene object. The "(Clone)" names counted later are copies made
        /// from these templates.
        /// </summary>
        static GameObject ui_asset(string name, Type type) { return EngineHost.to_asset(new GameObject(name, typeof(RectTransform), type)); }

        // The player's own scripts are player_control_test's: here it is what the triggers look for.
        internal static GameObject player_obj()
        {
            // The player script is present but disabled. Code that looks up the player component
            // finds it, but the script itself does not run.
            var p = new GameObject("player", typeof(Rigidbody2D), typeof(CircleCollider2D)) { tag = "Player" };
            p.AddComponent<player>().enabled = false;
            return p;
        }

        // Prefabs/dajia_<kind>, as random_new_dajia loads it: health bars, the player's attack and step triggers, AI and death script.
        static void enemy(string kind)
        {
            // Only the Fe kind gets a box collider; every other kind gets a circle collider.
            var e = new GameObject("dajia_" + kind, typeof(Rigidbody2D), typeof(SpriteRenderer), kind == "Fe" ? typeof(BoxCollider2D) : typeof(CircleCollider2D)) { tag = "Dajia" };
            var xc = e.AddComponent<xuetiao_controler>();
            xc.m_basical = part(e, "basical"); xc.m_jiaxue = part(e, "jiaxue"); xc.m_diaoxue = part(e, "diaoxue");
            part(e, "attack", typeof(CircleCollider2D), typeof(attack_trigger));
            part(e, "cai", typeof(BoxCollider2D), typeof(cai_trigger));
            // baoliu is filled below with the parts specific to each kind, so one list covers
            // whichever kind was built.
            xc.baoliu = new List<GameObject>();
            if (kind == "Fe")
            {
                var ai = e.AddComponent<ai_dajia_Fe>();
                var d = e.AddComponent<destroy_dajia_Fe>();
                xc.baoliu.Add(d.spr1 = ai.spr1 = part(e, "spr1", typeof(SpriteRenderer)));
                xc.baoliu.Add(d.spr2 = ai.spr2 = part(e, "spr2", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(attack_collider)));
                xc.baoliu.Add(d.spr3 = ai.spr3 = part(e, "spr3", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(attack_collider)));
                ai.ice1 = new Sprite(); ai.ice2 = new Sprite();
                d.enabled = false;
            }
            else if (kind == "ice")
            {
                var ai = e.AddComponent<ai_dajia_ice>();
                var d = e.AddComponent<destroy_dajia_ice>();
                xc.baoliu.Add(ai.m_ps = part(e, "ps", typeof(ParticleSystem), typeof(ice_trigger)));
                xc.baoliu.Add(d.spr = ai.spr = part(e, "spr", typeof(SpriteRenderer)));
                d.enabled = false;
            }
            else if (kind == "fire")
            {
                e.AddComponent<ai_dajia_fire>().line = part(e, "line", typeof(LineRenderer));
                var d = e.AddComponent<destroy_dajia_fire>();
                xc.baoliu.Add(d.ps = part(e, "ps", typeof(ParticleSystem)));
                d.enabled = false;
            }
            else
            {
                var ai = e.AddComponent<ai_dajia_mu>();
                ai.m_ps = part(e, "ps", typeof(ParticleSystem));
                ai.zhiliao_obj = part(e, "zhiliao", typeof(CircleCollider2D), typeof(zhiliao_trigger));
                ai.ice1 = new Sprite();
                e.AddComponent<destroy_dajia_mu>().enabled = false;
            }
            EngineHost.to_asset(e);
            EngineHost.register_resource("Prefabs/dajia_" + kind, e);
        }

        // kanji_press_anime25 on the arena canvas, with the main camera and the prefabs the arena loads.
        internal static kanji_press_anime25 arena(GameObject pl, GameObject canvas)
        {
            // Tagged MainCamera and given a disabled camera script, so the camera exists for
            // anything that looks it up while its own script does not act.
            var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            cam.AddComponent<camera>().enabled = false;
            // All four kinds are registered before any frame runs.
            foreach (var kind in new[] { "Fe", "ice", "fire", "mu" }) enemy(kind);
            prefab("Prefabs/dajia_kanji", typeof(TextMesh), typeof(kanji_pickup_able25));
            prefab("Prefabs/zs_ice", typeof(CircleCollider2D), typeof(zs_ice_controler));
            var k = part(canvas, "kanji_press", typeof(RectTransform));
            var kpa = k.AddComponent<kanji_press_anime25>();
            kpa.xuetiao = part(k, "xuetiao", typeof(RectTransform), typeof(Image));
            kpa.xuetiaoguodu = part(k, "xuetiaoguodu", typeof(RectTransform), typeof(Image));
            // The normal and small kanji share one template.
            kpa.m_kanji = kpa.m_kanji_small = ui_asset("kanji", typeof(Text));
            kpa.m_tianzige = ui_asset("tianzige", typeof(Image));
            kpa.m_mask = ui_asset("mask", typeof(Image));
            kpa.m_player = pl;
            kpa.parent = canvas.transform;
            return kpa;
        }

        /// <summary>
        /// Presses the key, then runs one frame so that the press is seen. So a key call advances
        /// time by one frame.
        /// </summary>
        static void key(KeyCode k) { EngineHost.press(k); EngineHost.frame(); }
        /// <summary>
        /// Texts of every Text object, ordered left to right by x. The tests use this as the row of
        /// characters shown.
        /// </summary>
        static string[] row() { return Object.FindObjectsOfType<Text>().OrderBy(t => t.transform.position.x).Select(t => t.text).ToArray(); }
        static int count(string name) { return Object.FindObjectsOfType<Image>().Count(i => i.name == name); }

        [Fact]
        public void portal_combination_opens_the_arena_and_back_leaves_it()
        {
            EngineHost.load_scene("1-5");
            var pl = player_obj();
            var dc = new GameObject("dajia_control", typeof(dajia_control));
            var canv = new GameObject("canvas");
            var sp = new GameObject("canvas_sp");
            // The arena canvas starts hidden, so the assertions below can tell when the portal and
            // the back button switch the two canvases.
            sp.SetActive(false);
            var kpa = arena(pl, sp);
            var main = canv.AddComponent<kanji_press_anime>();
            main.m_kanji = main.m_kanji_small = kpa.m_kanji; main.m_tianzige = kpa.m_tianzige; main.m_mask = kpa.m_mask; main.m_player = pl; main.parent = canv.transform;
            var portal = add<kanji_enter25>("portal", p =>
            {
                p.gameObject.AddComponent<TextMesh>();
                p.original_kanji_unicode = 水; p.player_gameobj = pl; p.m_canv = canv; p.m_canv_sp = sp; p.m_dajia_control = dc;
            });
            var final = add<up25>("final", u => u.transform.position = new Vector3(0f, -5f, 0f));
            var back = part(sp, "back", typeof(Button)).AddComponent<dajia_back>();
            back.player_gameobj = pl; back.m_canv = canv; back.m_canv_sp = sp; back.m_dajia_control = dc;
            back.m_adsoc = new GameObject("adsoc", typeof(AudioSource));
            back.less1500 = new GameObject("less1500"); back.less1500.SetActive(false);
            back.more1500 = new GameObject("more1500"); back.final_obj = final.gameObject;
            var hit = pl.GetComponent<CircleCollider2D>();
            // The character the portal combines with comes from the page-1 table, not from
            // ui_dic25.
            ui_page1_dic['U'] = 及;
            EngineHost.frame();

            // Pressed before the player is in the portal, the key must leave the main canvas up.
            key(KeyCode.Keypad8);
            Assert.True(canv.activeSelf);
            // The player's own collider enters the trigger. From here on, the same key is expected
            // to teleport the player, hide the main canvas and combine the portal's character with
            // 及 into 汲.
            portal.SendMessage("OnTriggerEnter2D", hit);
            key(KeyCode.Keypad8);
            near(new Vector3(-17.3f, -2.5f, 0f), pl.transform.position);
            Assert.False(canv.activeSelf);
            Assert.Equal("汲", portal.GetComponent<TextMesh>().text);
            portal.SendMessage("OnTriggerExit2D", hit);
            // The arena canvas is expected to appear only after 101 frames, not at the teleport.
            EngineHost.frames(101);
            Assert.True(sp.activeSelf);

            ui_dic25['U'] = 水; ui_dic25['I'] = 水;
            EngineHost.frame();
            key(KeyCode.Keypad8);
            key(KeyCode.Keypad9);
            // The slot read by the second key is expected to be used up and set to -1.
            Assert.Equal(-1, ui_dic25['I']);
            Assert.Equal(new[] { "冰" }, row());
            // The ice effect is expected to appear at the player's position.
            near(pl.transform.position, Object.FindObjectOfType<zs_ice_controler>().transform.position);

            // After 105 more frames, exactly one enemy is expected. The portal is expected to show
            // its original 水 again, with environment_kanji back to 0.
            EngineHost.frames(105);
            Assert.Single(Object.FindObjectsOfType<xuetiao_controler>());
            Assert.Equal("水", portal.GetComponent<TextMesh>().text);
            Assert.Equal(0, environment_kanji);

            // A non-zero velocity is set first so the test can check that the back button stops
            // the player.
            pl.GetComponent<Rigidbody2D>().velocity = new Vector2(5f, 1f);
            back.GetComponent<Button>().onClick.Invoke();
            near(new Vector3(-91.8f, -5.6f, 0f), pl.transform.position);
            Assert.Equal(0f, pl.GetComponent<Rigidbody2D>().velocity.magnitude);
            Assert.False(sp.activeSelf);
            EngineHost.frames(101);
            Assert.True(canv.activeSelf);
            // The final object starts at y = -5. It is expected to have risen above -4.1 by the
            // time the main canvas returns.
            Assert.True(final.transform.position.y > -4.1f);
        }

        [Fact]
        public void keys_merge_scene_character_then_three_then_two_parts()
        {
            arena(player_obj(), new GameObject("canvas_sp"));
            EngineHost.frame();
            ui_dic25['U'] = 金; ui_dic25['I'] = 金; ui_dic25['O'] = 金; ui_dic25['J'] = 水; ui_dic25['K'] = 木;
            // While this scene character is set, the next pair of keys merges with it: the row is
            // expected to show 沁 next to the three-part 鑫.
            late_environment_kanji = 心;
            key(KeyCode.Keypad8);
            key(KeyCode.Keypad9);
            Assert.Equal(new[] { "金", "金" }, row());
            key(KeyCode.Keypad5);
            key(KeyCode.Keypad6);
            Assert.Equal(new[] { "鑫", "沁" }, row());
            // With the scene character cleared, two presses of the same key are expected to add 木
            // as the third slot.
            late_environment_kanji = 0;
            key(KeyCode.Keypad2);
            key(KeyCode.Keypad2);
            Assert.Equal(new[] { "鑫", "沁", "木" }, row());
            Assert.Equal(3, count("tianzige(Clone)"));
            // Every slot is expected to be used up after the merges.
            Assert.All(ui_char, c => Assert.Equal(-1, ui_dic25[c]));
        }

        [Fact]
        public void effect_fires_once_per_cooldown_and_row_clears_after_200_steps()
        {
            arena(player_obj(), new GameObject("canvas_sp"));
            EngineHost.frame();
            foreach (var c in ui_char) ui_dic25[c] = 水;
            // Every slot and the scene character are set to 水, so each merge is expected to give
            // 冰.
            late_environment_kanji = 水;
            key(KeyCode.Keypad8);
            key(KeyCode.Keypad9);
            Assert.Single(Object.FindObjectsOfType<zs_ice_controler>());
            // Two mask_code25 objects are expected after a single effect has fired.
            Assert.Equal(2, Object.FindObjectsOfType<mask_code25>().Length);
            EngineHost.frame();
            // One frame after the effect, the mask fill is expected to equal the cooldown value
            // stored for 冰, to three decimals.
            Assert.Equal(mask_left_time_dic25[冰], Object.FindObjectOfType<mask_code25>().GetComponent<Image>().fillAmount, 3);
            // Twelve frames later, Keypad5 is expected to fire a second ice effect while the row
            // grows to three 冰.
            EngineHost.frames(12);
            key(KeyCode.Keypad5);
            Assert.Equal(2, Object.FindObjectsOfType<zs_ice_controler>().Length);
            Assert.Equal(new[] { "冰", "冰", "冰" }, row());
            // The last key press ran one frame, so the row is still up 196 frames after it and
            // gone by 206.
            EngineHost.frames(195);
            Assert.Equal(3, count("tianzige(Clone)"));
            EngineHost.frames(10);
            Assert.Equal(0, count("tianzige(Clone)"));
            Assert.Empty(row());
        }

        [Fact]
        public void an_enemy_joins_every_101_fixed_steps()
        {
            var pl = player_obj();
            var canvas = new GameObject("canvas_sp");
            var kpa = arena(pl, canvas);
            // After 100 frames, no enemy has appeared yet. The 101st frame spawns one at (-9.49,
            // 5.38), wired to the arena's kanji template, canvas and player.
            EngineHost.frames(100);
            Assert.Empty(Object.FindObjectsOfType<xuetiao_controler>());
            EngineHost.frame();
            var e = Object.FindObjectsOfType<xuetiao_controler>().Single();
            near(new Vector3(-9.49f, 5.38f, 0f), e.transform.position);
            Assert.Same(kpa.m_kanji, e.kanji_text);
            Assert.Same(canvas.transform, e.parent);
            Assert.Same(pl, e.player);
            EngineHost.frames(101);
            Assert.Equal(2, Object.FindObjectsOfType<xuetiao_controler>().Length);
        }

        [Fact]
        public void player_health_bar_colours_and_trailing_bar()
        {
            var kpa = arena(player_obj(), new GameObject("canvas_sp"));
            EngineHost.frame();
            var green = kpa.xuetiao.GetComponent<Image>();
            var red = kpa.xuetiaoguodu.GetComponent<Image>();
            // The fill amounts fit a full bar of 1000. 1000 − 600 leaves 0.4 and gives the yellow
            // colour. Another 200 lost leaves 0.2 and turns the bar red. Adding 700 gives 0.9 and
            // the blue colour.
            kpa.player_diaoxue(600);
            Assert.Equal(0.4f, green.fillAmount, 4);
            Assert.Equal(new Color(0.7f, 0.63f, 0, 0.5f), green.color);
            EngineHost.frame();
            // The trailing bar falls 0.002 a frame: from 1 down to 0.4 is 0.6 / 0.002 = 300
            // frames, which matches the 300 frames run below.
            Assert.Equal(0.998f, red.fillAmount, 4);
            EngineHost.frames(300);
            Assert.Equal(0.4f, red.fillAmount, 4);
            kpa.player_diaoxue(200);
            Assert.Equal(new Color(1, 0, 0, 0.5f), green.color);
            kpa.player_jiaxue(700);
            Assert.Equal(0.9f, green.fillAmount, 4);
            Assert.Equal(new Color(0, 0.645f, 0.71f, 0.5f), green.color);
            EngineHost.frame();
            // When health rises, the trailing bar is expected to match the green bar after a
            // single frame instead of trailing.
            Assert.Equal(0.9f, red.fillAmount, 4);
        }
    }
}
