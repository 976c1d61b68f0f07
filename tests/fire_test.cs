/*
 * Builds the player, burnable things, gas clouds and fire components by hand in scene 1-1, then
 * checks how the fires light their flame layers, follow, spread and go out. Each fire_world
 * builder wires the fields its component reads inside add's setup hook. Flame state is read back
 * through lit(), which lists the names of layers whose particle emission is on. fire_test drives
 * the components through their public methods and by sending trigger messages straight to them,
 * then steps frames with EngineHost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Lighting2D;
using Xunit;

namespace tests
{
    // The player, burnables, gas clouds and fires as the levels place them.
    public abstract class fire_world : world
    {
        /// <summary>
        /// Each test, and each row of each_fire_trigger_burns_its_own_tags, starts from a freshly
        /// loaded 1-1 scene.
        /// </summary>
        protected fire_world() { EngineHost.load_scene("1-1"); }

        /// <summary>
        /// Creates an object with the given components and parents it under the component's
        /// transform.
        /// </summary>
        protected static GameObject child(string name, Component parent, params Type[] types)
        {
            var go = new GameObject(name, types);
            go.transform.SetParent(parent.transform);
            return go;
        }

        /// <summary>
        /// The player as the fire code reads it: body, renderer, collider, three AudioSources and a
        /// wings child whose active state comes from wings, tagged Player.
        /// </summary>
        protected static player hero(bool wings = true, float x = 0, float y = 0)
        {
            return add<player>("player", p =>
            {
                p.transform.position = new Vector3(x, y, 0);
                p.gameObject.AddComponent<Rigidbody2D>();
                p.gameObject.AddComponent<SpriteRenderer>();
                p.gameObject.AddComponent<BoxCollider2D>();
                for (int i = 0; i < 3; i++) p.gameObject.AddComponent<AudioSource>();
                p.wings = child("wings", p, typeof(SpriteRenderer), typeof(wings_code));
                p.wings.SetActive(wings);
            }, "Player");
        }

        /// <summary>
        /// A plain body with a collider, placed and optionally tagged; it serves as water, wood and
        /// an O2 source.
        /// </summary>
        protected static GameObject box(string name, float x = 0, float y = 0, string tag = null)
        {
            var go = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D));
            if (tag != null) go.tag = tag;
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// A burnable named after its component type and tagged; green() reads whether it has
        /// burnt.
        /// </summary>
        protected static T thing<T>(string tag, float x = 0, float y = 0) where T : Component
        {
            return add<T>(typeof(T).Name, c =>
            {
                c.gameObject.AddComponent<SpriteRenderer>();
                c.gameObject.AddComponent<Rigidbody2D>();
                c.gameObject.AddComponent<BoxCollider2D>();
                c.transform.position = new Vector3(x, y, 0);
            }, tag);
        }

        /// <summary>
        /// A gas cloud whose name is its gasName. Its text starts fully transparent, and its fire,
        /// boom trigger and boom light start inactive, so a lit gas shows as fire turning active.
        /// </summary>
        protected static gas_code gas(string name, float x = 0, float y = 0)
        {
            return add<gas_code>(name, g =>
            {
                g.gasName = name;
                g.transform.position = new Vector3(x, y, 0);
                g.gameObject.AddComponent<CircleCollider2D>();
                g.gameObject.AddComponent<AudioSource>();
                var text = child("text", g, typeof(TextMesh), typeof(MeshRenderer));
                text.GetComponent<TextMesh>().color = new Color(1, 1, 1, 0);
                g.texts = new List<GameObject> { text };
                g.gasParticalSystem = child("particles", g, typeof(ParticleSystem));
                g.fire = child("fire", g);
                g.boom_trigger = child("boom", g, typeof(CircleCollider2D), typeof(boom_trigger_code));
                g.m_boom_light = child("light", g, typeof(Light2D), typeof(boom_light));
                g.m_boom_light.GetComponent<boom_light>().deslist = new List<GameObject>();
                foreach (var off in new[] { g.fire, g.boom_trigger, g.m_boom_light }) off.SetActive(false);
            }, "Gas");
        }

        // a flame layer: particles, a light and its fader
        protected static GameObject layer(string name, Component parent, bool on = false)
        {
            // emission returns a module handle, so setting enabled on the copy still changes the
            // particle system.
            var go = child(name, parent, typeof(ParticleSystem), typeof(Light2D), typeof(fire_light_random));
            var em = go.GetComponent<ParticleSystem>().emission;
            em.enabled = on;
            return go;
        }

        /// <summary>
        /// Names of the layers whose emission is on, space-separated in the order passed; the
        /// result is empty when none is lit.
        /// </summary>
        protected static string lit(params GameObject[] layers)
        {
            return string.Join(" ", layers.Where(l => l.GetComponent<ParticleSystem>().emission.enabled).Select(l => l.name));
        }

        /// <summary>
        /// Sends the message straight to the trigger with the other object's collider, without any
        /// physics contact.
        /// </summary>
        protected static void hit(Component trigger, Component other, string message = "OnTriggerStay2D")
        {
            trigger.SendMessage(message, other.GetComponent<Collider2D>());
        }

        /// <summary>
        /// Burnt things are detected by their green channel dropping below 1.
        /// </summary>
        protected static float green(Component c) { return c.GetComponent<SpriteRenderer>().color.g; }

        /// <summary>
        /// Five unlit layers, the three size objects inactive and a fire_trigger child, so
        /// my_enable1, my_enable2 and O2 contact decide what lights.
        /// </summary>
        protected static fire_box_code fire_box(player p)
        {
            return add<fire_box_code>("fire_box", f =>
            {
                f.m_player = p.gameObject;
                (f.m_l, f.m_m, f.m_b, f.m_sm, f.m_sb) = (layer("l", f), layer("m", f), layer("b", f), layer("sm", f), layer("sb", f));
                (f.m_small_fire, f.m_big_fire, f.m_superbig_fire) = (child("small", f), child("big", f), child("superbig", f));
                foreach (var s in new[] { f.m_small_fire, f.m_big_fire, f.m_superbig_fire }) s.SetActive(false);
                child("trigger", f, typeof(CircleCollider2D), typeof(fire_trigger));
            });
        }

        protected static stable_fire_box_code stable_fire()
        {
            // The start sound is registered before the component is added.
            EngineHost.register_resource("Sounds/fireStart1", new AudioClip("fireStart1", 0.5f));
            return add<stable_fire_box_code>("stable_fire", s =>
            {
                (s.small_b, s.small_m, s.small_l) = (layer("small_b", s, true), layer("small_m", s, true), layer("small_l", s, true));
                (s.big_b, s.big_m, s.big_l) = (layer("big_b", s), layer("big_m", s), layer("big_l", s));
                s.small_trigger = child("small_trigger", s, typeof(CircleCollider2D), typeof(stable_fire_trigger));
                s.big_trigger = child("big_trigger", s, typeof(CircleCollider2D), typeof(stable_fire_trigger));
                (s.small_fly_trigger, s.big_fly_trigger) = (child("small_fly", s, typeof(fly_trigger_code)), child("big_fly", s, typeof(fly_trigger_code)));
                // Small layers start lit and big ones unlit, and only the small triggers start
                // active.
                s.big_trigger.SetActive(false);
                s.big_fly_trigger.SetActive(false);
                (s.small_trail, s.big_trail) = (child("small_trail", s, typeof(Xft.XffectComponent)), child("big_trail", s, typeof(Xft.XffectComponent)));
                // Two sources with the continued-fire clip; the first starts playing.
                for (int i = 0; i < 2; i++) s.gameObject.AddComponent<AudioSource>().clip = new AudioClip("fireContinued", 1f);
                s.GetComponent<AudioSource>().Play();
            });
        }
    }

    public class fire_test : fire_world
    {
        /// <summary>
        /// Layer order is l m b sm sb, so results read like "l sm".
        /// </summary>
        static string lit(fire_box_code f) { return lit(f.m_l, f.m_m, f.m_b, f.m_sm, f.m_sb); }

        /// <summary>
        /// Names of the active size objects among small, big and superbig.
        /// </summary>
        static string shown(fire_box_code f)
        {
            return string.Join(" ", new[] { f.m_small_fire, f.m_big_fire, f.m_superbig_fire }.Where(s => s.activeSelf).Select(s => s.name));
        }

        [Fact]
        public void a_lit_fire_box_follows_burns_wood_grows_on_O2_and_water_puts_it_out()
        {
            var p = hero();
            var f = fire_box(p);
            var trigger = f.GetComponentInChildren<fire_trigger>();
            var o2 = gas("O2", 3);
            var tree = thing<tree_code>("Wood");
            EngineHost.frame();

            // my_enable1 lights l and small at once and adds m after 15 frames.
            f.my_enable1();
            Assert.Equal(("l", "small"), (lit(f), shown(f)));
            EngineHost.frames(15);
            Assert.Equal("l m", lit(f));

            // O2 in reach switches to l sm with the big object; once the gas is moved three units
            // further away, the box returns to l m and small within 2 frames.
            hit(trigger, o2);
            EngineHost.frame();
            Assert.Equal(("l sm", "big"), (lit(f), shown(f)));
            o2.transform.position = new Vector3(6, 0, 0);
            EngineHost.frames(2);
            Assert.Equal(("l m", "small"), (lit(f), shown(f)));

            // One tree contact takes its green to 0.985 within a frame, and the box follows the
            // player to (2, 3).
            hit(trigger, tree);
            p.transform.position = new Vector3(2, 3, 0);
            EngineHost.frame();
            Assert.Equal(0.985f, green(tree), 4);
            Assert.Equal(new Vector3(2, 3, 0), f.transform.position);

            // Water hides the size object at once and drops to l alone, then every layer is out
            // within 50 frames, and the l layer's fader reads zgrk_num 3.
            hit(trigger, box("pond", tag: "Water").transform);
            Assert.Equal(("l", ""), (lit(f), shown(f)));
            EngineHost.frames(50);
            Assert.Equal("", lit(f));
            Assert.Equal(3, f.m_l.GetComponent<fire_light_random>().zgrk_num);
        }

        [Fact]
        public void big_fire_builds_bottom_up_relighting_cancels_the_delayed_put_out_and_O2_enlarges_either_size()
        {
            var f = fire_box(hero());
            var o2 = gas("O2", 1);
            EngineHost.frame();
            // my_enable2 builds from the bottom: l at once, m at 15 frames, b at 40.
            f.my_enable2();
            Assert.Equal(("l", "big"), (lit(f), shown(f)));
            EngineHost.frames(15);
            Assert.Equal("l m", lit(f));
            EngineHost.frames(25);
            Assert.Equal("l m b", lit(f));

            // my_disable hides the size object at once but leaves the layers. Relighting within 5
            // frames keeps l m and small past 50 frames, so the put-out never finishes.
            f.my_disable();
            Assert.Equal(("l m", ""), (lit(f), shown(f)));
            EngineHost.frames(5);
            f.my_enable1();
            EngineHost.frames(50);
            Assert.Equal(("l m", "small"), (lit(f), shown(f)));

            // O2_enable on a small fire gives l sm big, and my_enable2 with O2 gives l m sb
            // superbig. Losing the gas drops to l m b big within 3 frames.
            f.O2_enable(o2.gameObject);
            EngineHost.frame();
            Assert.Equal(("l sm", "big"), (lit(f), shown(f)));
            f.my_enable2();
            Assert.Equal(("l m sb", "superbig"), (lit(f), shown(f)));
            UnityEngine.Object.Destroy(o2.gameObject);
            EngineHost.frames(3);
            Assert.Equal(("l m b", "big"), (lit(f), shown(f)));

            // Any GameObject, here a box, works as the O2 source; my_disable then my_enable1
            // returns to small without O2.
            f.O2_enable(box("O2 again", 1));
            EngineHost.frame();
            Assert.Equal(("l m sb", "superbig"), (lit(f), shown(f)));
            f.my_disable();
            f.my_enable1();
            Assert.Equal(("l m", "small"), (lit(f), shown(f)));
        }

        [Fact]
        public void each_fire_trigger_burns_its_own_tags()
        {
            // Each row gives a factory for the trigger, the message it answers and the expected
            // burnt names, in the fixed order tree, plank, stable, ice, ice_ground, player, gas.
            var rows = new (Func<Component> make, string message, string burns)[]
            {
                (() => add<ray_fire_trigger>("ray"), "OnTriggerStay2D", "tree plank stable ice player gas"),
                (() => fire_box(hero(false)).GetComponentInChildren<fire_trigger>(), "OnTriggerStay2D", "tree plank stable ice player gas"),
                (() => stable_fire().small_trigger.transform, "OnTriggerStay2D", "tree plank stable ice player gas"),
                (() => add<boom_trigger_code>("boom"), "OnTriggerStay2D", "tree plank stable ice player gas"),
                (() => add<basic_fire_trigger>("basic"), "OnTriggerStay2D", "tree plank stable ice player"),
                (() => add<fire_box_trigger_follow_player>("follow", t => { t.m_player = hero(false).gameObject; (t.m_l, t.m_m, t.m_b) = (layer("l", t), layer("m", t), layer("b", t)); }),
                    "OnTriggerEnter2D", "tree plank stable ice_ground"),
            };
            // basic_fire_trigger leaves gas unlit, and fire_box_trigger_follow_player answers
            // enter instead of stay and burns ice_ground but not ice, the player or gas.
            foreach (var (make, message, burns) in rows)
            {
                // Targets are made fresh per row: three Wood things, an Ice and an IceGround
                // thing, a winged player and an H2 cloud.
                var trigger = make();
                var tree = thing<tree_code>("Wood"); var plank = thing<plank_code>("Wood"); var stable = thing<stable_plank_code>("Wood");
                var ice = thing<ice_code>("Ice"); var ice_ground = thing<ice_code>("IceGround");
                var p = hero(); var h2 = gas("H2");
                // 100 frames let each trigger finish its start-up before the contacts.
                EngineHost.frames(100);
                foreach (Component c in new Component[] { tree, plank, stable, ice, ice_ground, p, h2 }) hit(trigger, c, message);
                EngineHost.frame();
                // Burning is read as green below 1 for things, wings alpha below 1 for the player,
                // and the gas's fire child turning active.
                var burnt = new (string, bool)[] { ("tree", green(tree) < 1), ("plank", green(plank) < 1), ("stable", green(stable) < 1), ("ice", green(ice) < 1),
                    ("ice_ground", green(ice_ground) < 1), ("player", p.wings.GetComponent<SpriteRenderer>().color.a < 1), ("gas", h2.fire.activeSelf) };
                Assert.Equal(burns, string.Join(" ", burnt.Where(b => b.Item2).Select(b => b.Item1)));
                // Reloading 1-1 clears this row's objects before the next row.
                EngineHost.load_scene("1-1");
            }
        }

        [Fact]
        public void the_player_fire_grows_above_the_player_and_goes_out_in_reverse()
        {
            var p = hero(x: 1, y: 2);
            // The follow trigger lights l as soon as it is added, although layer() made every
            // layer unlit.
            var t = add<fire_box_trigger_follow_player>("follow", f => { f.m_player = p.gameObject; (f.m_l, f.m_m, f.m_b) = (layer("l", f), layer("m", f), layer("b", f)); });
            Assert.Equal("l", lit(t.m_l, t.m_m, t.m_b));
            // m lights at 25 frames and b at 50; with the player at y 2 the trigger sits at 3.34,
            // 1.34 above it.
            EngineHost.frames(25);
            Assert.Equal("l m", lit(t.m_l, t.m_m, t.m_b));
            Assert.Equal(3.34f, t.transform.position.y, 4);
            EngineHost.frames(25);
            Assert.Equal("l m b", lit(t.m_l, t.m_m, t.m_b));

            // my_disable reverses the order, one layer per 25 frames. With all layers out the
            // object stays active, then turns itself off within 50 frames, and reactivating it
            // relights l at once.
            t.my_disable();
            Assert.Equal("l m", lit(t.m_l, t.m_m, t.m_b));
            EngineHost.frames(25);
            Assert.Equal("l", lit(t.m_l, t.m_m, t.m_b));
            EngineHost.frames(25);
            Assert.Equal(("", true), (lit(t.m_l, t.m_m, t.m_b), t.gameObject.activeSelf));
            EngineHost.frames(50);
            Assert.False(t.gameObject.activeSelf);
            t.gameObject.SetActive(true);
            Assert.Equal("l", lit(t.m_l, t.m_m, t.m_b));
        }

        [Fact]
        public void wood_grows_the_stable_fire_once_in_stages_with_its_trails()
        {
            var s = stable_fire();
            var small_trail = s.small_trail.GetComponent<Xft.XffectComponent>();
            var big_trail = s.big_trail.GetComponent<Xft.XffectComponent>();
            Func<string> flames = () => lit(s.small_b, s.small_m, s.small_l, s.big_b, s.big_m, s.big_l);
            EngineHost.frame();
            var sounds = s.GetComponents<AudioSource>();
            // At rest only the small trail shows.
            Assert.Equal((true, false), (small_trail.showing, big_trail.showing));

            // Wood on the small trigger starts the growth: small_b goes out and big_l lights,
            // sound 0 stops while 1 and 2 play, and the big trail shows.
            hit(s.small_trigger.transform, box("crate", tag: "Wood").transform);
            Assert.Equal("small_m small_l big_l", flames());
            Assert.Equal((false, true, true), (sounds[0].isPlaying, sounds[1].isPlaying, sounds[2].isPlaying));
            Assert.True(big_trail.showing);
            // Every 50 frames one more small layer gives way to a big one; after 100 the small
            // trail is gone and only the big triggers are active.
            EngineHost.frames(50);
            Assert.Equal("small_l big_m big_l", flames());
            Assert.True(s.small_trigger.activeSelf);
            EngineHost.frames(50);
            Assert.Equal("big_b big_m big_l", flames());
            Assert.False(small_trail.showing);
            Assert.Equal((false, true, false, true), (s.small_trigger.activeSelf, s.big_trigger.activeSelf, s.small_fly_trigger.activeSelf, s.big_fly_trigger.activeSelf));

            // A second Wood contact, on the big trigger, leaves sound 2 silent, so the growth
            // happens once.
            hit(s.big_trigger.transform, box("log", tag: "Wood").transform);
            Assert.False(sounds[2].isPlaying);
        }

        [Fact]
        public void a_burst_lights_up_then_stops_fades_and_removes_its_holder()
        {
            var holder = new GameObject("holder");
            // The burst sits under holder, which the test expects it to remove.
            var burst = add<fire_selfkill>("burst", b =>
            {
                b.transform.SetParent(holder.transform);
                b.x = new List<GameObject> { child("flame", b, typeof(ParticleSystem), typeof(Light2D)) };
                b.gameObject.AddComponent<AudioSource>();
                b.gameObject.AddComponent<AudioSource>();
            });
            var flame = burst.x[0];
            EngineHost.frames(29);
            // Light rises by 4/150 per frame, so 29 frames give about 0.773.
            Assert.Equal(4f / 150f * 29, flame.GetComponent<Light2D>().Intensity, 4);
            // After 201 frames the particles have stopped; one frame later the second AudioSource
            // reads 0.99 and the light is 0.02 below its 29-frame value.
            EngineHost.frames(172);
            Assert.False(flame.GetComponent<ParticleSystem>().isPlaying);
            EngineHost.frame();
            Assert.Equal(0.99f, burst.GetComponents<AudioSource>()[1].volume, 4);
            Assert.Equal(4f / 150f * 29 - 0.02f, flame.GetComponent<Light2D>().Intensity, 4);
            // holder still exists 95 frames on and is gone within 6 more.
            EngineHost.frames(95);
            Assert.True(holder != null);
            EngineHost.frames(6);
            Assert.True(holder == null);
        }
    }
}
