/*
 * Tests zone triggers that burn, lift, remove, send back or slide whatever enters them. Each test
 * builds zones and targets with helpers from fire_world and add. Contacts are delivered through
 * hit, and effects are checked after a set number of EngineHost frames. The red channel of the
 * sprite colour stands for burning, and Rigidbody2D velocity stands for pushes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace tests
{
    public class zones_test : fire_world
    {
        static float red(Component c) { return c.GetComponent<SpriteRenderer>().color.r; }

        static void speed(float x, float y, Component c)
        {
            var v = c.GetComponent<Rigidbody2D>().velocity;
            // Rounding both components to four places keeps float noise from failing exact
            // comparisons.
            Assert.Equal((x, y), ((float)System.Math.Round(v.x, 4), (float)System.Math.Round(v.y, 4)));
        }

        [Fact]
        public void red_zones_burn_the_player_until_the_last_one_is_left()
        {
            var p = hero();
            var zones = new[] { add<red_trigger>("red1"), add<red_trigger>("red2") };
            EngineHost.frame();
            foreach (var z in zones) hit(z, p, "OnTriggerEnter2D");
            // A "Wood" object entering zone 0 must leave the player's figures unchanged.
            hit(zones[0], thing<tree_code>("Wood"), "OnTriggerEnter2D");
            EngineHost.frames(3);
            // Leaving one zone while still inside the other keeps the burn going: 0.82 falls to
            // 0.76 in one frame. Two frames after the last exit it climbs back to 0.80.
            Assert.Equal(0.82f, red(p), 4);
            hit(zones[0], p, "OnTriggerExit2D");
            EngineHost.frame();
            Assert.Equal(0.76f, red(p), 4);
            hit(zones[1], p, "OnTriggerExit2D");
            EngineHost.frames(2);
            Assert.Equal(0.80f, red(p), 4);
        }

        [Fact]
        public void the_ray_ends_at_the_first_collider_and_its_fire_burns_the_player_inside()
        {
            var p = hero(x: 10);
            var fire = add<ray_fire_trigger>("ray_fire");
            var pole = new GameObject("pole");
            var wall = box("wall", 5);
            var line = add<line_code>("line", l =>
            {
                l.gameObject.AddComponent<LineRenderer>();
                (l.m_player, l.m_fire, l.m_startGameobj) = (p.gameObject, fire.gameObject, pole);
            });
            EngineHost.frame();
            // The wall sits at x 5, and the line stops at 4.5, where the wall is struck. With the
            // wall inactive, the line runs to 9.5, in front of the player at 10.
            Assert.Equal(new Vector3(4.5f, 0, 0), line.GetComponent<LineRenderer>().GetPosition(1));
            Assert.Equal(new Vector3(4.7f, 1.5f, 0), fire.transform.position);
            wall.SetActive(false);
            EngineHost.frame();
            Assert.Equal(new Vector3(9.5f, 0, 0), line.GetComponent<LineRenderer>().GetPosition(1));

            hit(fire, p);
            EngineHost.frames(2);
            // Two frames inside the fire take red to 0.88 and wing alpha to 0.96. After the exit,
            // red is still 0.88 two frames later.
            Assert.Equal(0.88f, red(p), 4);
            Assert.Equal(0.96f, p.wings.GetComponent<SpriteRenderer>().color.a, 4);
            hit(fire, p, "OnTriggerExit2D");
            EngineHost.frames(2);
            Assert.Equal(0.88f, red(p), 4);
        }

        [Fact]
        public void water_lifts_by_depth_below_minus_13_and_fly_zones_lift_only_winged_players()
        {
            var water = add<water_power>("water");
            var p = hero(y: -14);
            GameObject deep = box("deep", 0, -15), shallow = box("shallow", 0, -12);
            // The player at -14 gets (0.04, 0.02), and the box at -15 gets (0.04, 1.6). The box at
            // -12, above -13, gets no push.
            foreach (Component c in new Component[] { p, deep.transform, shallow.transform }) hit(water, c);
            speed(0.04f, 0.02f, p);
            speed(0.04f, 1.6f, deep.transform);
            speed(0, 0, shallow.transform);

            var fly = add<fly_trigger_code>("fly", f => f.target_y = 0);
            player winged = hero(y: -30), bare = hero(false, y: -30), high = hero(y: 30);
            var crate = box("crate", 0, -30);
            // With target_y 0, only the winged player below it is lifted. The wingless one, the
            // one above at 30 and the crate all keep a y velocity of 0.
            foreach (Component c in new Component[] { winged, bare, high, crate.transform }) hit(fly, c);
            Assert.InRange(winged.GetComponent<Rigidbody2D>().velocity.y, 0.4f, 2f);
            Assert.Equal(0f, bare.GetComponent<Rigidbody2D>().velocity.y);
            Assert.Equal(0f, high.GetComponent<Rigidbody2D>().velocity.y);
            Assert.Equal(0f, crate.GetComponent<Rigidbody2D>().velocity.y);
        }

        [Fact]
        public void clean_zones_remove_or_send_back_what_enters()
        {
            var crate = box("crate");
            hit(add<clean>("clean"), crate.transform, "OnTriggerEnter2D");

            prefab("Prefabs/dajia_kanji", typeof(TextMesh), typeof(kanji_pickup_able25));
            var clean25 = add<clean25>("clean25");
            var p = hero();
            var kanji = box("kanji", tag: "Kanji");
            var enemy = add<xuetiao_controler>("enemy", x => { x.baoliu = new List<GameObject>(); x.transform.position = new Vector3(3, 4, 0); x.gameObject.AddComponent<BoxCollider2D>(); }, "Dajia");
            // The player and the "Kanji" object are sent to fixed points. The "Dajia" enemy loses
            // its controller, and a pickup from the registered prefab appears at its position (3,
            // 4).
            foreach (Component c in new Component[] { p, kanji.transform, enemy }) hit(clean25, c, "OnTriggerEnter2D");
            Assert.Equal(new Vector3(-17.3f, -2.5f, 0), p.transform.position);
            Assert.Equal(new Vector3(-10.69f, 9.5f, 0), kanji.transform.position);
            Assert.Equal(new Vector3(3, 4, 0), Object.FindObjectsOfType<kanji_pickup_able25>().Single().transform.position);

            var door = new GameObject("door");
            var gate = add<destroy_something>("gate", d => d.m_other = door);
            hit(gate, box("rock").transform, "OnTriggerEnter2D");
            // Destroy takes effect at the end of a frame, so one frame must run before Unity's
            // overloaded == reports the objects as null.
            EngineHost.frame();
            Assert.True(crate == null);
            Assert.Null(enemy.GetComponent<xuetiao_controler>());
            Assert.True(door != null && gate != null);
            // A rock leaves the gate and door alone. The player destroys both of them.
            hit(gate, p, "OnTriggerEnter2D");
            EngineHost.frame();
            Assert.True(door == null && gate == null);
        }

        [Fact]
        public void a_touched_slider_moves_until_past_final_x_and_springs_pull_back_to_rest()
        {
            var door = new GameObject("door");
            var slider = add<remove_up>("slider", r => { r.m_other = door; r.final_x = 0.05f; });
            EngineHost.frames(2);
            hit(slider, box("rock").transform, "OnTriggerEnter2D");
            EngineHost.frame();
            Assert.Equal(0f, door.transform.position.x);
            hit(slider, hero(), "OnTriggerEnter2D");
            EngineHost.frames(2);
            // The door moves 0.02 per frame once the player touches the slider. It stops at 0.06,
            // the first step past final_x 0.05, and the slider is then gone.
            Assert.Equal(0.04f, door.transform.position.x, 4);
            Assert.True(slider != null);
            EngineHost.frames(3);
            Assert.Equal(0.06f, door.transform.position.x, 4);
            Assert.True(slider == null);

            var up = add<self_up>("up", s => { s.gameObject.AddComponent<Rigidbody2D>(); s.transform.position = new Vector3(0, 1, 0); });
            var side = add<self_up>("side", s => { s.gameObject.AddComponent<Rigidbody2D>(); (s.in_y_flag, s.custom_set_ini, s.ini_position) = (false, true, 2); });
            EngineHost.frame();
            speed(0, 0, up);
            // Both expected velocities equal 0.4 times the distance from rest: (2 − 0) × 0.4 = 0.8
            // in x, and (1 − 0.5) × 0.4 = 0.2 in y.
            speed(0.8f, 0, side);
            up.transform.position = new Vector3(0, 0.5f, 0);
            EngineHost.frame();
            speed(0, 0.2f, up);
        }
    }
}
