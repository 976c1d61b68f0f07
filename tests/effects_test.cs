/*
 * Drives kanji_level scenes with key presses and direct kanji_other_real_reaction calls, then
 * checks what each character's effect leaves behind. That covers spawned prefab clones with their
 * positions and velocities, wings and jump heights, fire-box layers and per-character cooldowns.
 * Spawned objects are found by the "(Clone)" suffix Instantiate gives copies, so each test
 * registers the prefabs it expects with prefab() before building its level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using dic = kanji.dictionary_unicode;

namespace tests
{
    public class effects_test : kanji_level
    {
        static int spawned(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }

        /// <summary>
        /// Single throws when there is no clone or more than one, so where a prefab can spawn twice
        /// the count comes from spawned instead.
        /// </summary>
        static Transform find(string name) { return Object.FindObjectsOfType<Transform>().Single(t => t.name == name + "(Clone)"); }

        /// <summary>
        /// Zeroes the velocity so the asserted vertical speed comes from the jump alone, and feeds
        /// the hero a collision with a new object named ground before pressing Space.
        /// </summary>
        void jump()
        {
            body.velocity = Vector2.zero;
            hero.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("ground")));
            press(KeyCode.Space);
        }

        [Fact]
        public void ban_from_two_keys_spawns_a_plank_that_fire_burns_away()
        {
            // Tagged Wood so the basic_fire_trigger further down treats the plank as burnable.
            prefab("Prefabs/plank1", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(plank_code)).tag = "Wood";
            level("UI", new[] { dic.木, dic.反 });
            hero.transform.position = new Vector3(2, 1, 0);
            press(KeyCode.Keypad8);
            press(KeyCode.Keypad9);
            // The two presses combine the row's 木 and 反, which the row shows as 板.
            Assert.Equal("板", row());
            var plank = find("plank1");
            Assert.Equal(new Vector3(2, 1, 0), plank.position);
            Assert.Equal(new Vector2(1, 0), plank.GetComponent<Rigidbody2D>().velocity);

            // The plank is expected to outlast 130 frames on its own, then be gone within 100
            // frames of one fire contact.
            EngineHost.frames(130);
            Assert.True(plank != null);
            add<basic_fire_trigger>("fire").SendMessage("OnTriggerStay2D", plank.GetComponent<Collider2D>());
            EngineHost.frames(100);
            Assert.True(plank == null);
        }

        [Fact]
        public void yu_gives_a_higher_jump_and_fire_burns_the_wings_off()
        {
            level("U", new[] { dic.习 });
            press(KeyCode.Keypad8);
            press(KeyCode.Keypad8);
            Assert.Equal("羽", row());
            Assert.True(wings.activeSelf);
            jump();
            // With wings a jump gives 14, 翔 then doubles the upward speed to 28, and after the
            // wings burn a plain jump gives 10.
            Assert.Equal(14f, body.velocity.y, 4);
            control.kanji_other_real_reaction(dic.翔);
            Assert.Equal(28f, body.velocity.y, 4);

            add<basic_fire_trigger>("fire").SendMessage("OnTriggerStay2D", hero.GetComponent<Collider2D>());
            // The wings are expected to survive 45 frames of the burn and be gone by frame 55.
            EngineHost.frames(45);
            Assert.True(wings.activeSelf);
            EngineHost.frames(10);
            Assert.False(wings.activeSelf);
            jump();
            Assert.Equal(10f, body.velocity.y, 4);
        }

        [Fact]
        public void each_character_runs_its_effect_once_per_cooldown()
        {
            // Only the prefabs whose clones have a velocity read below get a Rigidbody2D.
            foreach (var p in new[] { "ice1", "lin", "sen", "Fe" }) prefab("Prefabs/" + p, typeof(Rigidbody2D));
            foreach (var p in new[] { "O2", "H2", "CH", "lock" }) prefab("Prefabs/" + p);
            GameObject layer() { return new GameObject("layer", typeof(ParticleSystem), typeof(Lighting2D.Light2D), typeof(fire_light_random)); }
            GameObject off(string name) { var g = new GameObject(name); g.SetActive(false); return g; }
            fire_box_code fire = null;
            // The setup hook wires the fire box into the level and keeps it in fire for the checks
            // on its layers.
            level("", new int[0], k => k.fire_box_object = (fire = add<fire_box_code>("fire_box", f =>
            {
                f.m_player = hero.gameObject;
                (f.m_l, f.m_m, f.m_b, f.m_sm, f.m_sb) = (layer(), layer(), layer(), layer(), layer());
                (f.m_small_fire, f.m_big_fire, f.m_superbig_fire) = (off("small"), off("big"), off("superbig"));
            })).gameObject);
            hero.zuan_sprite = new Sprite();
            hero.transform.position = new Vector3(2, 1, 0);
            body.velocity = new Vector2(10, 0);
            var box = add<Rigidbody2D>("box");

            // 冰 appears twice; the second call falls inside its cooldown, so only one ice1 clone
            // is counted.
            foreach (var k in new[] { dic.冰, dic.冰, dic.林, dic.森, dic.铁, dic.氧, dic.氢, dic.烃, dic.炎, dic.钻, dic.日 })
                control.kanji_other_real_reaction(k);
            Assert.Equal(1, spawned("ice1"));
            // With the hero at (2, 1) moving right, ice1 and Fe are expected one unit ahead at x
            // 3, sen 2.5 units above, and the gases at the hero's own position.
            Assert.Equal(new Vector3(3, 1, 0), find("ice1").position);
            Assert.Equal(new Vector2(1, 0), find("ice1").GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(new Vector3(2, 3.5f, 0), find("sen").position);
            Assert.Equal(0.2f, find("lin").GetComponent<Rigidbody2D>().velocity.y, 4);
            Assert.Equal(new Vector3(3, 1, 0), find("Fe").position);
            Assert.All(new[] { "O2", "H2", "CH" }, g => Assert.Equal(new Vector3(2, 1, 0), find(g).position));
            Assert.True(fire.m_small_fire.activeSelf && fire.m_l.GetComponent<ParticleSystem>().emission.enabled);
            Assert.True(hero.getZuan());
            Assert.Same(hero.zuan_sprite, hero.GetComponent<SpriteRenderer>().sprite);
            Assert.False(dic.mask_left_time_dic.ContainsKey(dic.日));

            control.kanji_other_real_reaction(dic.焱);
            Assert.True(fire.m_big_fire.activeSelf && !fire.m_small_fire.activeSelf);
            control.kanji_other_real_reaction(dic.翔);
            Assert.True(wings.activeSelf);
            Assert.Equal(10f, body.velocity.y, 4);
            control.kanji_other_real_reaction(dic.锁);
            // 锁 turns the separate box kinematic but leaves the hero dynamic, and it places five
            // lock clones.
            Assert.Equal(RigidbodyType2D.Kinematic, box.bodyType);
            Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
            Assert.Equal(5, spawned("lock"));

            // Counted from here, 111 frames are not enough for the 冰 cooldown to end but 112 are,
            // so the call after the extra frame spawns a second clone.
            EngineHost.frames(111);
            control.kanji_other_real_reaction(dic.冰);
            Assert.Equal(1, spawned("ice1"));
            EngineHost.frame();
            control.kanji_other_real_reaction(dic.冰);
            Assert.Equal(2, spawned("ice1"));
        }
    }
}
