/*
 * Tests the follow camera: how it trails and clamps to its target, how the overview button and Tab
 * zoom out and grey the view, and how Lock freezes moving bodies for a while. follow builds every
 * camera the same way, with bounds of ±20 and a start at (0, 1, -10). The expected positions below
 * come from those numbers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace tests
{
    public class camera_test : world
    {
        static camera follow(Transform target)
        {
            return add<camera>("Main Camera", c =>
            {
                c.cam = c.gameObject.AddComponent<Camera>();
                c.target = target;
                c.briSatConShader = new Shader("BriSatCon");
                c.minPos = new Vector2(-20, -20);
                c.maxPos = new Vector2(20, 20);
                c.transform.position = new Vector3(0, 1, -10);
            }, "MainCamera");
        }

        /// <summary>
        /// Saturation is read back from the camera's material; the asserts expect 1 at rest and 0
        /// or less while greyed.
        /// </summary>
        static float saturation(camera c) { return c.material.GetFloat("_Saturation"); }

        [Fact]
        public void follows_ahead_of_the_target_inside_the_bounds()
        {
            var target = new GameObject("player").transform;
            var cam = follow(target);
            EngineHost.frames(5);
            Assert.Equal(new Vector3(0, 1, -10), cam.transform.position);
            target.position = new Vector3(2, 0, 0);
            EngineHost.frames(100);
            // Passing 2.5 means the camera leads ahead of a target that sits at x = 2.
            Assert.True(cam.transform.position.x > 2.5f);
            Assert.Equal(-10f, cam.transform.position.z);

            target.position = new Vector3(100, -100, 0);
            EngineHost.frames(300);
            // The camera is clamped at the corner: x = 20 − 1920·5/1080 ≈ 11.111 and y = −20 + 5 =
            // −15. These read as the bounds pulled in by 5·1920/1080 across and by 5 down.
            Assert.Equal(20 - 1920 * 5f / 1080, cam.transform.position.x, 4);
            Assert.Equal(-15f, cam.transform.position.y, 4);
        }

        [Fact]
        public void without_a_supported_shader_it_still_follows()
        {
            var target = new GameObject("player").transform;
            var cam = follow(target);
            cam.briSatConShader.isSupported = false;
            EngineHost.frames(5);
            target.position = new Vector3(2, 0, 0);
            EngineHost.frames(100);
            Assert.True(cam.transform.position.x > 2.5f);
        }

        [Fact]
        public void the_overview_greys_zooms_out_and_pauses_until_let_go()
        {
            var cam = follow(new GameObject("player").transform);
            var button = add<button_large_see_code>("see");
            EngineHost.frame();
            Assert.Equal(1f, saturation(cam));

            button.OnPointerDown(new PointerEventData(null));
            EngineHost.frames(30);
            Assert.True(cam.cam.orthographicSize >= 15f);
            Assert.True(saturation(cam) <= 0f);
            Assert.Equal(0f, Time.timeScale);
            button.OnPointerUp(new PointerEventData(null));
            EngineHost.frames(30);
            Assert.Equal(1f, Time.timeScale);
            // The 5.001 tolerance lets the size settle just above 5.
            Assert.True(cam.cam.orthographicSize <= 5.001f);
            Assert.True(saturation(cam) >= 1f);

            // Tab works like the button: five frames already widen the view past 6.5, and
            // releasing it brings the view back.
            EngineHost.press(KeyCode.Tab);
            EngineHost.frames(5);
            Assert.True(cam.cam.orthographicSize > 6.5f);
            EngineHost.release(KeyCode.Tab);
            EngineHost.frames(30);
            Assert.True(cam.cam.orthographicSize <= 5.001f);
        }

        [Fact]
        public void lock_freezes_other_dynamic_bodies_with_a_mark_until_colour_returns()
        {
            // Nothing else in this scene has a SpriteRenderer, so Assert.Single below can pick out
            // the mark made from this resource.
            EngineHost.register_resource("Prefabs/lock", EngineHost.to_asset(new GameObject("lock", typeof(SpriteRenderer))));
            var cam = follow(new GameObject("target").transform);
            var box = add<Rigidbody2D>("box", b => { b.velocity = new Vector2(1, 0); b.transform.position = new Vector3(3, 4, 0); });
            var hero = add<Rigidbody2D>("player", b => b.velocity = new Vector2(1, 0), "Player");
            var plank = add<Rigidbody2D>("plank", b => b.bodyType = RigidbodyType2D.Kinematic);
            EngineHost.frame();
            var at = box.transform.position;
            // Lock is expected to make dynamic bodies kinematic, leave the Player-tagged one
            // dynamic, and put a mark at the frozen body's position.
            cam.Lock();
            Assert.Equal(RigidbodyType2D.Kinematic, box.bodyType);
            Assert.Equal(RigidbodyType2D.Dynamic, hero.bodyType);
            var mark = Assert.Single(Object.FindObjectsOfType<SpriteRenderer>());
            Assert.Equal(at, mark.transform.position);
            EngineHost.frames(200);
            // After 200 frames the box has not moved despite its velocity, and saturation sits
            // near half.
            Assert.Equal(at, box.transform.position);
            Assert.InRange(saturation(cam), 0.45f, 0.55f);
            EngineHost.frames(190);
            // The freeze ends between 390 and 410 frames after Lock. The plank was already
            // kinematic and is not turned dynamic afterwards.
            Assert.Equal(RigidbodyType2D.Kinematic, box.bodyType);
            EngineHost.frames(20);
            Assert.Equal(RigidbodyType2D.Dynamic, box.bodyType);
            Assert.Equal(RigidbodyType2D.Kinematic, plank.bodyType);
        }
    }
}
