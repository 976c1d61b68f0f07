/*
 * Tests for the gas, blast and blast-light components, built on the fire_world helpers (gas, add,
 * child, hit, thing, hero, box). Each test builds a few objects and lets time pass with
 * EngineHost.frame or frames. It reports contacts through hit and then checks active flags,
 * collider state, Rigidbody2D velocities, colours and when objects are destroyed. Frame counts add
 * up across each test, so changing any wait moves every later assertion.
 */
using System.Collections.Generic;
using UnityEngine;
using Lighting2D;
using Xunit;

namespace tests
{
    public class gas_blast_test : fire_world
    {
        /// <summary>
        /// Reads the Rigidbody2D velocity on the component's GameObject, which the blast tests use
        /// to measure the push an object received.
        /// </summary>
        static Vector2 speed(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }

        /// <summary>
        /// Builds a "Boli"-tagged boli_code pane at (x, y) with a BoxCollider2D and two child
        /// pieces at local x -0.5 and +0.5; the shatter assertions depend on this layout.
        /// </summary>
        static boli_code pane(float x, float y)
        {
            return add<boli_code>("pane", b =>
            {
                b.transform.position = new Vector3(x, y, 0);
                b.gameObject.AddComponent<BoxCollider2D>();
                foreach (float dx in new[] { -0.5f, 0.5f })
                {
                    // Each piece gets a MeshRenderer and a boli_piece_code so the test can later
                    // read its material alpha and check that the script was switched on.
                    var piece = child("piece", b, typeof(MeshRenderer), typeof(boli_piece_code));
                    piece.transform.localPosition = new Vector3(dx, 0, 0);
                    // An opaque white material gives alpha 1 as the baseline, so piece_alpha below
                    // 1 later shows the piece has started fading.
                    piece.GetComponent<MeshRenderer>().material = new Material((Shader)null) { color = Color.white };
                    // Starts disabled so the test can see the shatter enable it.
                    piece.GetComponent<boli_piece_code>().enabled = false;
                }
            }, "Boli");
        }

        [Fact]
        public void lit_hydrogen_beside_oxygen_explodes_and_the_blast_shatters_a_pane()
        {
            var h2 = gas("H2");
            var o2 = gas("O2", 1);
            var glass = pane(0, 3);
            var pieces = new[] { glass.transform.GetChild(0), glass.transform.GetChild(1) };
            // Waits 100 frames first because the ageing test shows hydrogen lit at 50 frames does
            // not ignite.
            EngineHost.frames(100);
            hit(h2, o2);
            // H2 touches O2 first, then a ray_fire_trigger touches H2 to light it.
            hit(add<ray_fire_trigger>("ray_fire"), h2);
            EngineHost.frame();
            Assert.True(o2 == null);
            // Explosion state: the plain fire is off while the blast trigger and blast light are
            // on, which differs from a lone burn where fire is on.
            Assert.Equal((false, true, true), (h2.fire.activeSelf, h2.boom_trigger.activeSelf, h2.m_boom_light.activeSelf));
            Assert.False(h2.GetComponent<CircleCollider2D>().enabled);

            // The blast trigger's own transform touches the pane, so the contact comes from the
            // child trigger and not from the gas.
            hit(h2.boom_trigger.transform, glass);
            EngineHost.frame();
            Assert.True(glass == null);
            foreach (var piece in pieces)
            {
                Assert.Null(piece.parent);
                Assert.True(piece.GetComponent<boli_piece_code>().enabled);
                Assert.Equal(20f, speed(piece).magnitude, 3);
                // Pieces fly away from the pane's centre: the piece at x -0.5 gives sign -1 and
                // must move left, the one at +0.5 moves right.
                Assert.Equal(System.Math.Sign(piece.position.x), System.Math.Sign(speed(piece).x));
                Assert.True(speed(piece).y > 0);
            }
            Assert.True(piece_alpha(pieces[0]) < 1);
            EngineHost.frames(10);
            Assert.True(h2.boom_trigger == null);
            // 251 frames after the explosion H2 is gone, while the loose pieces still exist
            // because they no longer have a parent.
            EngineHost.frames(240);
            Assert.True(h2 == null);
            Assert.True(pieces[0] != null);
        }

        static float piece_alpha(Transform piece) { return piece.GetComponent<MeshRenderer>().material.color.a; }

        [Fact]
        public void gas_fades_in_lives_500_steps_fades_out_and_only_aged_fuel_ignites()
        {
            // O2 at the default position, H2 at 10, and CH and a second O2 together at 20; o2_gone
            // is the partner CH touches before being deactivated.
            gas_code o2 = gas("O2"), h2 = gas("H2", 10), ch = gas("CH", 20), o2_gone = gas("O2", 20);
            EngineHost.frames(49);
            h2.Ran();
            EngineHost.frame();
            Assert.False(h2.fire.activeSelf);
            // After 101 frames the fade-in puts the first text's alpha at 0.15.
            EngineHost.frames(50);
            Assert.Equal(0.15f, o2.texts[0].GetComponent<TextMesh>().color.a, 3);
            hit(ch, o2_gone);
            // Deactivating the partner after the contact leaves CH burning without a blast, as the
            // false boom_trigger flag below shows.
            o2_gone.gameObject.SetActive(false);
            foreach (var g in new[] { o2, h2, ch }) g.Ran();
            EngineHost.frame();
            Assert.Equal((false, true, true, false), (o2.fire.activeSelf, h2.fire.activeSelf, ch.fire.activeSelf, ch.boom_trigger.activeSelf));
            Assert.True(o2.GetComponent<CircleCollider2D>().enabled);
            Assert.False(h2.GetComponent<CircleCollider2D>().enabled);

            // Frames so far total 101, so 398 more reach frame 499 with emission still on and 10
            // more reach 509 with it off, the 500-step lifetime.
            EngineHost.frames(398);
            Assert.True(o2.gasParticalSystem.GetComponent<ParticleSystem>().emission.enabled);
            EngineHost.frames(10);
            Assert.False(o2.gasParticalSystem.GetComponent<ParticleSystem>().emission.enabled);
            EngineHost.frames(250);
            Assert.True(o2 != null);
            EngineHost.frames(10);
            Assert.True(o2 == null);
            // O2 is destroyed at frame 769, but the lit H2 and CH remain with their text faded to
            // zero or below.
            Assert.True(h2 != null && ch != null);
            Assert.True(h2.texts[0].GetComponent<TextMesh>().color.a <= 0);
        }

        [Fact]
        public void the_blast_reacts_once_per_object_and_pushes_it_away()
        {
            // The tree sits at x 3 and the hero at y -2, so pushes away from the blast are +x and
            // -y respectively.
            var blast = add<boom_trigger_code>("blast");
            var tree = thing<tree_code>("Wood", 3);
            var p = hero(y: -2);
            var rock = box("rock");
            var h2 = gas("H2", -4);
            EngineHost.frames(100);
            // The tree is hit twice, yet its speed stays 20, which shows the blast reacts once per
            // object.
            foreach (Component c in new Component[] { tree, tree, p, rock.transform, h2 }) hit(blast, c);
            Assert.Equal(new Vector2(20, 0), speed(tree));
            Assert.Equal(new Vector2(0, -20), speed(p));
            // The plain box gets no push.
            Assert.Equal(Vector2.zero, speed(rock.transform));
            EngineHost.frame();
            Assert.Equal(0.985f, green(tree), 4);
            Assert.Equal(0.98f, p.wings.GetComponent<SpriteRenderer>().color.a, 4);
            Assert.True(h2.fire.activeSelf);
        }

        [Fact]
        public void the_blast_light_flares_fades_then_removes_its_parent()
        {
            var cloud = new GameObject("cloud");
            var text = new GameObject("text");
            // The boom_light sits under a "cloud" parent, and its Light2D starts disabled with
            // zero intensity and distance so the flare is measured from nothing.
            var flash = add<boom_light>("flash", b =>
            {
                b.transform.SetParent(cloud.transform);
                var l = b.gameObject.AddComponent<Light2D>();
                (l.Intensity, l.LightDistance, l.enabled) = (0, 0, false);
                // The null entry is in deslist so the first frame has to get past it while still
                // destroying the text object.
                b.deslist = new List<GameObject> { text, null };
            });
            var light = flash.GetComponent<Light2D>();
            EngineHost.frame();
            Assert.True(light.enabled);
            Assert.True(text == null);
            EngineHost.frames(9);
            // After 10 frames the flare peaks at intensity 1.5 and distance 20.
            Assert.Equal((1.5f, 20f), ((float)System.Math.Round(light.Intensity, 4), light.LightDistance));
            EngineHost.frames(35);
            // By frame 45 the intensity has faded to within 0.05 below zero.
            Assert.InRange(light.Intensity, -0.05f, 0f);
            EngineHost.frames(198);
            Assert.True(cloud != null);
            EngineHost.frame();
            // The parent is removed on frame 244, one frame after it is last seen alive.
            Assert.True(cloud == null);
        }
    }
}
