/*
 * Tests for scenery scripts: scrolling backgrounds, conveyor pieces, risers, a follower, a
 * spinner, a counter, mouse-driven balls and an animation exit hook. Each test builds its objects
 * through at or add, runs frames on EngineHost, and checks positions, velocities, text or enabled
 * state. Triggers and mouse events are sent directly with SendMessage rather than coming from
 * physics. The static fields from arena_test are imported, and some helpers used here, such as
 * near, come from there.
 */
using UnityEngine;
using Xunit;
using static tests.arena_test;

namespace tests
{
    public class scenery_test : world
    {
        /// <summary>
        /// Names the object after its component type and sets the position to (x, y, 0) before the
        /// caller's setup runs. Both run inside add, while the object is still inactive.
        /// </summary>
        static T at<T>(float x, float y, System.Action<T> setup = null, string tag = null) where T : Component
        {
            return add<T>(typeof(T).Name, c => { c.transform.position = new Vector3(x, y, 0f); setup?.Invoke(c); }, tag);
        }

        [Fact]
        public void scrolling_backgrounds_and_conveyor_pieces_wrap_around()
        {
            var sky = at<background_changing>(60.5f, 0f, b => b.gameObject.AddComponent<Rigidbody2D>());
            // Gives each tile a sprite whose bounds are 10 wide and 5 high.
            System.Action<background_right_left> tile = b => b.gameObject.AddComponent<SpriteRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(10f, 5f, 0f));
            var right = at<background_right_left>(9.99f, 0f, b => { tile(b); b.right_flag = true; b.bound_x = 5f; });
            var left = at<background_right_left>(-9.99f, 0f, b => { tile(b); b.bound_x = -5f; });
            // Only this piece carries the "Conveyor" tag; the untagged ball beside it is the
            // control case for the receiver.
            var piece = at<conveyor_belt_moving>(0f, 0f, p => p.gameObject.AddComponent<BoxCollider2D>(), "Conveyor");
            var ball = at<conveyor_belt_moving>(0f, 0f, p => p.gameObject.AddComponent<BoxCollider2D>());
            var receiver = at<conveyor_belt_receiver>(-10f, 0f);
            EngineHost.frame();
            // After a single frame the sky has jumped from 60.5 to -103.02 and keeps a 0.02 x
            // velocity.
            Assert.Equal(-103.02f, sky.transform.position.x, 2);
            Assert.Equal(0.02f, sky.GetComponent<Rigidbody2D>().velocity.x, 4);
            // The tiles swap sides: 9.99 becomes -9.81, and -9.99 becomes 9.81.
            Assert.Equal(-9.81f, right.transform.position.x, 3);
            Assert.Equal(9.81f, left.transform.position.x, 3);
            EngineHost.frames(9);
            // Ten frames in total move the piece from 0 to -0.2, which is 0.02 per frame.
            Assert.Equal(-0.2f, piece.transform.position.x, 4);
            receiver.SendMessage("OnTriggerEnter2D", piece.GetComponent<Collider2D>());
            receiver.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
            // The tagged piece is moved from -0.2 to 35.8, a shift of 36. The untagged ball stays
            // at -0.2.
            Assert.Equal(35.8f, piece.transform.position.x, 4);
            Assert.Equal(-0.2f, ball.transform.position.x, 4);
        }

        [Fact]
        public void risers_wait_for_my_start_after_an_entrance_and_stop_at_their_height()
        {
            // The risers start just below their stopping heights so that a few frames reach them.
            var u = at<up>(0f, 7.985f);
            var u25 = at<up25>(0f, -4.015f);
            EngineHost.frames(5);
            // Without my_start, and with the entrance flag still set, the riser has not moved
            // after five frames.
            Assert.Equal(7.985f, u.transform.position.y, 4);
            u.my_start(); u25.my_start();
            EngineHost.frames(5);
            // 7.985 ends at 8.005 after five frames and stops there. The second riser also stops
            // 0.02 higher and drifts 0.02 to the left.
            Assert.Equal(8.005f, u.transform.position.y, 4);
            Assert.Equal(-3.995f, u25.transform.position.y, 4);
            Assert.Equal(-0.02f, u25.transform.position.x, 4);
            // With the entrance flag cleared, a new riser climbs without my_start, reaching 0.1
            // after ten frames.
            kanji.sence_control.be_entrance_flag = false;
            var free = at<up>(0f, 0f);
            EngineHost.frames(10);
            Assert.Equal(0.1f, free.transform.position.y, 4);
        }

        [Fact]
        public void followers_spinners_and_the_counter_keep_up()
        {
            var target = new GameObject("target");
            var f = at<follow_something>(0f, 0f, s => { s.m_something = target; s.m_offset = new Vector3(1f, 2f, 0f); });
            var spin = new GameObject("erannta", typeof(RectTransform), typeof(erannta_rotate));
            var num = at<plus_num>(0f, 0f, p => p.gameObject.AddComponent<TextMesh>());
            target.transform.position = new Vector3(3f, 3f, 0f);
            // Target (3, 3) plus offset (1, 2) gives the expected (4, 5).
            EngineHost.frames(49);
            near(new Vector3(4f, 5f, 0f), f.transform.position);
            // The counter text stays empty for 49 frames, shows "1%" on the 50th, holds it for
            // four more frames, and has changed by 75 frames later.
            Assert.Equal("", num.GetComponent<TextMesh>().text);
            EngineHost.frame();
            Assert.Equal("1%", num.GetComponent<TextMesh>().text);
            // After those 50 frames the spinner's z angle reads 350.
            Assert.Equal(350f, spin.transform.rotation.eulerAngles.z, 1);
            EngineHost.frames(4);
            Assert.Equal("1%", num.GetComponent<TextMesh>().text);
            EngineHost.frames(75);
            Assert.NotEqual("1%", num.GetComponent<TextMesh>().text);
        }

        [Fact]
        public void mouse_balls_and_animation_exit_react()
        {
            var a = new GameObject("left", typeof(Rigidbody2D));
            var b = new GameObject("right", typeof(Rigidbody2D));
            var m = add<mouse_enter_anime>("logo", x => { x.m_left = a; x.m_right = b; });
            var spawner = add<another_ball>("spawner");
            // The clone's position and the collider count depend on this prefab having been
            // registered under its Resources path.
            prefab("Prefabs/circle_white", typeof(CircleCollider2D));
            var many = new GameObject("ball", typeof(CircleCollider2D)) { tag = "ManyBall" };
            EngineHost.frame();
            m.SendMessage("OnMouseEnter");
            // A single mouse-enter gives both linked bodies a speed of 10.
            Assert.Equal(10f, a.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
            Assert.Equal(10f, b.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
            // An untagged collider entering the spawner is ignored. The "ManyBall" one spawns a
            // clone at (-32.72, 9), and the count of three colliders shows that only one spawn
            // happened.
            spawner.SendMessage("OnTriggerEnter2D", new GameObject("other", typeof(CircleCollider2D)).GetComponent<Collider2D>());
            spawner.SendMessage("OnTriggerEnter2D", many.GetComponent<Collider2D>());
            var clone = GameObject.Find("circle_white(Clone)");
            near(new Vector3(-32.72f, 9f, 0f), clone.transform.position);
            Assert.Equal(3, Object.FindObjectsOfType<CircleCollider2D>().Length);

            var kept = new GameObject("kept").AddComponent<Animator>();
            // With kiete_flag set, leaving the state keeps the animator enabled. Without it, the
            // animator is disabled.
            kept.SetBool("kiete_flag", true);
            var anim = new GameObject("anim").AddComponent<Animator>();
            var exit = new animeDisableSelf();
            exit.OnStateExit(kept, kept.GetCurrentAnimatorStateInfo(0), 0);
            exit.OnStateExit(anim, anim.GetCurrentAnimatorStateInfo(0), 0);
            Assert.True(kept.enabled);
            Assert.False(anim.enabled);
        }
    }
}
