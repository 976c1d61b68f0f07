/*
 * Exercises the arena's dajia enemies against a player built by arena_test helpers. It covers
 * spawning, damage to the player's health image, frost, healing, health-bar slides, deaths into
 * kanji drops and slot buttons. The constructor builds the player and arena and runs one frame.
 * enemy() then switches the arena controller off and places a prefab by hand, wired to the same
 * kpa. Player health is read from the fill of kpa.xuetiao, and an enemy's health from the local x
 * of its m_jiaxue bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static kanji.dictionary_unicode;
using static tests.arena_test;

namespace tests
{
    public class enemies_test : world
    {
        readonly GameObject pl;
        readonly kanji_press_anime25 kpa;

        /// <summary>
        /// xUnit builds a new instance for each test, so each one starts with a fresh player and
        /// arena; the single frame lets their start-up run before any test step.
        /// </summary>
        public enemies_test()
        {
            pl = player_obj();
            kpa = arena(pl, new GameObject("canvas_sp"));
            EngineHost.frame();
        }

        /// <summary>
        /// Each melee hit asserted below lowers this fill by 0.05.
        /// </summary>
        float health { get { return kpa.xuetiao.GetComponent<Image>().fillAmount; } }
        Collider2D hit { get { return pl.GetComponent<CircleCollider2D>(); } }
        /// <summary>
        /// Reads 0 at full health, -2.102 after diaoxue(200) (0.2 × -10.51) and -5.255 after
        /// diaoxue(500).
        /// </summary>
        static float bar(xuetiao_controler xc) { return xc.m_jiaxue.transform.localPosition.x; }

        // An enemy placed as random_new_dajia places one, the arena's own spawning held.
        xuetiao_controler enemy(string kind, float x = 0f)
        {
            // kpa stays off for the rest of the test, so no arena-spawned enemy adds to counts
            // such as the four drops.
            kpa.enabled = false;
            var e = (GameObject)Object.Instantiate(Resources.Load("Prefabs/dajia_" + kind));
            e.transform.position = new Vector3(x, 0f, 0f);
            var xc = e.GetComponent<xuetiao_controler>();
            // Wires the references the arena gives its own spawns, so drops and pickups report to
            // this kpa.
            xc.kanji_text = kpa.m_kanji; xc.parent = kpa.transform.parent; xc.kanji_press_control = kpa.gameObject; xc.player = pl;
            return xc;
        }

        [Fact]
        public void spawned_enemy_hurts_the_player_dies_and_drops_a_character()
        {
            // 101 frames let the arena spawn one enemy, which Single checks.
            EngineHost.frames(101);
            var xc = Object.FindObjectsOfType<xuetiao_controler>().Single();
            var e = xc.gameObject;
            EngineHost.frame();
            xc.GetComponentInChildren<attack_trigger>().SendMessage("OnTriggerEnter2D", hit);
            Assert.Equal(0.95f, health, 4);
            var cai = xc.GetComponentInChildren<cai_trigger>();
            // Three cai hits move the bar to 0.75 × -10.51; the fourth, made after the position is
            // saved, destroys the enemy's component by the next frame.
            for (int i = 0; i < 3; i++) cai.SendMessage("OnTriggerEnter2D", hit);
            Assert.Equal(-10.51f * 0.75f, bar(xc), 3);
            var at = e.transform.position;
            cai.SendMessage("OnTriggerEnter2D", hit);
            EngineHost.frame();
            Assert.True(xc == null);
            var drop = Object.FindObjectOfType<kanji_pickup_able25>();
            // The drop carries a code from may_kanji_list25 and shows its text from
            // int_to_string_dic. It lies near where the enemy died, and the body itself is gone
            // within 110 more frames.
            Assert.Contains(drop.kanji_unicode, may_kanji_list25);
            Assert.Equal(int_to_string_dic[drop.kanji_unicode], drop.GetComponent<TextMesh>().text);
            near(at, drop.transform.position);
            EngineHost.frames(110);
            Assert.True(e == null);

            int code = drop.kanji_unicode;
            // Touching the drop stores its code in slot L. The drop disappears within 102 frames,
            // and a click_button25 appears at anchored (-136, 307).
            drop.SendMessage("OnTriggerEnter2D", hit);
            Assert.Equal(code, ui_dic25['L']);
            EngineHost.frames(102);
            Assert.True(drop == null);
            var text = Object.FindObjectsOfType<click_button25>().Single();
            near(new Vector3(-136f, 307f, 0f), text.GetComponent<RectTransform>().anchoredPosition);
            // Pressing that button sets slot L back to -1, removes the button and leaves the
            // character in the scene's Text.
            text.OnPointerDown(new PointerEventData(null));
            EngineHost.frame();
            Assert.Equal(-1, ui_dic25['L']);
            Assert.True(text == null);
            Assert.Equal(int_to_string_dic[code], Object.FindObjectOfType<Text>().text);
        }

        [Fact]
        public void frost_hurts_each_kind_its_own_way_once_within_its_window()
        {
            // Four kinds spaced five units apart; stay() sends the frost's stay message for each
            // of them.
            var mu = enemy("mu"); var ice = enemy("ice", 5f); var fire = enemy("fire", 10f); var fe = enemy("Fe", 15f);
            var zs = (GameObject)Object.Instantiate(Resources.Load("Prefabs/zs_ice"));
            Action stay = () => { foreach (var x in new[] { mu, ice, fire, fe }) zs.SendMessage("OnTriggerStay2D", x.GetComponent<Collider2D>()); };
            EngineHost.frame();
            // A stay one frame after the frost appears leaves even the fire enemy unhurt. After 55
            // frames, two stays in a row apply once, a different amount per kind: mu ends at 0.5 ×
            // -10.51 with its AI off and its ice1 sprite, ice is untouched, fire is at 0.8 and Fe
            // at 0.2 of -10.51.
            stay();
            Assert.Equal(0f, bar(fire));
            EngineHost.frames(55);
            stay();
            stay();
            Assert.Equal(-10.51f * 0.5f, bar(mu), 3);
            Assert.False(mu.GetComponent<ai_dajia_mu>().enabled);
            Assert.Same(mu.GetComponent<ai_dajia_mu>().ice1, mu.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(0f, bar(ice));
            Assert.Equal(-10.51f * 0.8f, bar(fire), 3);
            Assert.Equal(-10.51f * 0.2f, bar(fe), 3);
            var ai = fe.GetComponent<ai_dajia_Fe>();
            Assert.False(ai.enabled);
            // On the next frame the Fe enemy's spinning part no longer has an attack_collider.
            EngineHost.frame();
            Assert.Null(ai.spr2.GetComponent<attack_collider>());
            EngineHost.frames(30);
            // With the fire enemy healed to full, a stay 30 frames later hurts it no more, and the
            // frost object removes itself within 130 frames.
            fire.jiaxue(800);
            stay();
            Assert.Equal(0f, bar(fire));
            EngineHost.frames(130);
            Assert.True(zs == null);
        }

        [Fact]
        public void frost_calls_off_a_heal_or_charge_under_way()
        {
            var mu = enemy("mu"); var fe = enemy("Fe", 15f);
            var ps = mu.GetComponent<ai_dajia_mu>().m_ps.GetComponent<ParticleSystem>();
            ps.Stop();
            // Stops the heal particles and waits up to 700 frames for them to play again, so ice()
            // hits mu while a heal is under way.
            for (int i = 0; i < 700 && !ps.isPlaying; i++) EngineHost.frame();
            mu.ice();
            var spin = fe.GetComponent<ai_dajia_Fe>().spr2.transform;
            // Steps frames until spr2's angle changes by 2 degrees or more between two frames;
            // IEEERemainder folds the difference into -180..180 so a wrap past 360 does not count
            // as a change.
            for (float z = 0; Math.Abs(Math.IEEERemainder(spin.eulerAngles.z - z, 360)) < 2;) { z = spin.eulerAngles.z; EngineHost.frame(); }
            var rb = fe.GetComponent<Rigidbody2D>();
            float before = rb.velocity.x;
            fe.ice();
            EngineHost.frames(100);
            // 100 frames later mu keeps the frost's half bar with no heal added, and Fe's x speed
            // from before ice() is unchanged.
            Assert.Equal(-5.255f, bar(mu), 3);
            Assert.Equal(before, rb.velocity.x);
        }

        [Fact]
        public void attacks_of_fire_iron_and_ice_hurt_the_player()
        {
            // Builds the fire enemy's shot by hand, a particle system whose att child carries the
            // attack trigger, and registers it so Resources loads of that path return it.
            var asset = new GameObject("dajia_fire_for_attack", typeof(ParticleSystem), typeof(dajia_fire_for_attack_onstop));
            asset.GetComponent<dajia_fire_for_attack_onstop>().att = part(asset, "att", typeof(CircleCollider2D), typeof(custom_attack_trigger));
            EngineHost.register_resource("Prefabs/dajia_fire_for_attack", EngineHost.to_asset(asset));
            var fire = enemy("fire");
            // Kinematic keeps the fire enemy in place with the player six units below. The loop
            // waits up to 1300 frames for the first shot, which is expected half a unit above the
            // player.
            fire.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            pl.transform.position = new Vector3(0f, -6f, 0f);
            dajia_fire_for_attack_onstop shot = null;
            for (int i = 0; i < 1300 && shot == null; i++)
            {
                EngineHost.frame();
                shot = Object.FindObjectOfType<dajia_fire_for_attack_onstop>();
            }
            near(new Vector3(0f, -5.5f, 0f), shot.transform.position);
            shot.GetComponentInChildren<custom_attack_trigger>().SendMessage("OnTriggerEnter2D", hit);
            Assert.Equal(0.95f, health, 4);
            // Stopping the particles removes att on the next frame and the whole shot within 200.
            shot.GetComponent<ParticleSystem>().Stop();
            EngineHost.frame();
            Assert.True(shot.att == null);
            EngineHost.frames(200);
            Assert.True(shot == null);

            var fe = enemy("Fe", 20f); var ice = enemy("ice", 40f);
            EngineHost.frame();
            var spr2 = fe.GetComponent<ai_dajia_Fe>().spr2;
            // A collision with another enemy costs the player nothing, and one with the player
            // costs 0.05, taking health to 0.9.
            spr2.SendMessage("OnCollisionEnter2D", new Collision2D(ice.gameObject));
            spr2.SendMessage("OnCollisionEnter2D", new Collision2D(pl));
            Assert.Equal(0.9f, health, 4);
            var ps = ice.GetComponentInChildren<ParticleSystem>();
            // Two particles entering the ice enemy's trigger cost 0.01 in all within 10 frames,
            // and nothing more over the next 10.
            EngineHost.enter_trigger_particles(ps, new ParticleSystem.Particle(), new ParticleSystem.Particle());
            EngineHost.frames(10);
            Assert.Equal(0.89f, health, 4);
            EngineHost.frames(10);
            Assert.Equal(0.89f, health, 4);
        }

        [Fact]
        public void wood_enemy_heals_itself_then_each_neighbour_once_per_pass()
        {
            var mu = enemy("mu"); var a = enemy("ice", 5f); var b = enemy("ice", 10f);
            // diaoxue(500) puts all three at -5.255, half of -10.51; a stay on the heal area
            // before mu has healed itself leaves a there.
            foreach (var x in new[] { mu, a, b }) x.diaoxue(500);
            var z = mu.GetComponent<ai_dajia_mu>().zhiliao_obj;
            z.SendMessage("OnTriggerStay2D", a.GetComponent<Collider2D>());
            Assert.Equal(-5.255f, bar(a), 3);
            // Waits up to 800 frames for mu to heal itself past -5, where it ends at 0.2 × -10.51.
            // Then a, given two stays, is healed only once to the same mark, while b stays at
            // half.
            for (int i = 0; i < 800 && bar(mu) < -5f; i++) EngineHost.frame();
            Assert.Equal(-10.51f * 0.2f, bar(mu), 3);
            foreach (var x in new[] { a, a, b }) z.SendMessage("OnTriggerStay2D", x.GetComponent<Collider2D>());
            Assert.Equal(-10.51f * 0.2f, bar(a), 3);
            Assert.Equal(-5.255f, bar(b), 3);
        }

        [Fact]
        public void health_bars_slide_and_healing_caps_at_full()
        {
            var xc = enemy("ice");
            // The bar and m_basical jump at once to -2.102 (0.2 × -10.51), while m_diaoxue slides:
            // -0.04 after one frame and -2.102 after 60 more.
            xc.diaoxue(200);
            Assert.Equal(-2.102f, bar(xc), 4);
            Assert.Equal(-2.102f, xc.m_basical.transform.localPosition.x, 4);
            EngineHost.frame();
            Assert.Equal(-0.04f, xc.m_diaoxue.transform.localPosition.x, 4);
            EngineHost.frames(60);
            Assert.Equal(-2.102f, xc.m_diaoxue.transform.localPosition.x, 4);
            // jiaxue(100) moves the bar to -1.051, and one frame later m_basical has moved 0.04
            // toward it: -2.102 + 0.04 = -2.062. A further 900 caps both at 0.
            xc.jiaxue(100);
            Assert.Equal(-1.051f, bar(xc), 4);
            EngineHost.frame();
            Assert.Equal(-2.062f, xc.m_basical.transform.localPosition.x, 4);
            xc.jiaxue(900);
            EngineHost.frames(70);
            Assert.Equal(0f, bar(xc), 3);
            Assert.Equal(0f, xc.m_basical.transform.localPosition.x, 3);
        }

        [Fact]
        public void each_kind_dies_into_a_drop_and_fades_away()
        {
            // One enemy of each kind, ten units apart; diaoxue(1000) kills each of them.
            var all = new[] { "mu", "ice", "fire", "Fe" }.Select((k, i) => enemy(k, i * 10f)).ToList();
            var bodies = all.Select(x => x.gameObject).ToList();
            EngineHost.frame();
            foreach (var x in all) x.diaoxue(1000);
            EngineHost.frame();
            // One frame later each death has left a drop tied to kpa, and each body has lost its
            // Rigidbody2D and cai_trigger. The fire body has also lost its AI and stopped its
            // particles, and all bodies are gone within 101 frames.
            Assert.Equal(4, Object.FindObjectsOfType<kanji_pickup_able25>().Count(d => d.kanji_press_control == kpa.gameObject));
            Assert.All(bodies, g => Assert.Null(g.GetComponent<Rigidbody2D>()));
            Assert.All(bodies, g => Assert.Null(g.GetComponentInChildren<cai_trigger>()));
            Assert.Null(bodies[2].GetComponent<ai_dajia_fire>());
            Assert.False(bodies[2].GetComponent<destroy_dajia_fire>().ps.GetComponent<ParticleSystem>().isPlaying);
            EngineHost.frames(101);
            Assert.All(bodies, g => Assert.True(g == null));
        }

        [Fact]
        public void slot_buttons_set_up_by_init_press_their_slot()
        {
            var canvas = new GameObject("buttons");
            // The canvas stays inactive until init_click_button25's fields are set, because Unity
            // runs a component's Awake only once its object is active.
            canvas.SetActive(false);
            var u = part(canvas, "U", typeof(RectTransform), typeof(Image), typeof(click_button25));
            var init = canvas.AddComponent<init_click_button25>();
            init.to_ini_list = new List<GameObject> { u };
            init.kanji_press_control = kpa.gameObject;
            canvas.SetActive(true);
            EngineHost.frame();
            // Slot U is filled after init so the press has something to clear. The press sets -1
            // and dims the image to 0.3 alpha, and release brings it back to 1.
            ui_dic25['U'] = 水;
            var button = u.GetComponent<click_button25>();
            button.OnPointerDown(new PointerEventData(null));
            Assert.Equal(-1, ui_dic25['U']);
            Assert.Equal(0.3f, u.GetComponent<Image>().color.a, 4);
            button.OnPointerUp(new PointerEventData(null));
            Assert.Equal(1f, u.GetComponent<Image>().color.a, 4);
        }

        [Fact]
        public void iron_enemy_spins_up_and_charges()
        {
            var rb = enemy("Fe").GetComponent<Rigidbody2D>();
            // Waits up to 600 frames for the iron enemy to reach 1 unit per second, then expects a
            // charge speed of 60 in either direction.
            for (int i = 0; i < 600 && Math.Abs(rb.velocity.x) < 1f; i++) EngineHost.frame();
            Assert.Equal(60f, Math.Abs(rb.velocity.x), 2);
        }
    }
}
