/*
 * Exercises the player's inputs on a "1-1" scene, checked through Rigidbody2D velocity after
 * stepped frames. One test covers the Horizontal axis and the jumps: Space or click_jump_button
 * gives one jump per collision. The other covers the on-screen stick yaogan_code with its
 * follow_yaogan1 marker: a drag pushes horizontally and release keeps the last push. With
 * settings.moveable_scroll_flag set, the stick recentres on the touch point.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using kanji;

namespace tests
{
    public class player_control_test : world
    {
        /// <summary>
        /// Loads the scene first, then adds the player with a body, a sprite renderer and three
        /// AudioSources.
        /// </summary>
        static Rigidbody2D player()
        {
            EngineHost.load_scene("1-1");
            return add<player>("player", p =>
            {
                p.gameObject.AddComponent<Rigidbody2D>();
                p.gameObject.AddComponent<SpriteRenderer>();
                for (int i = 0; i < 3; i++) p.gameObject.AddComponent<AudioSource>();
            }).GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// The object stays inactive while its position and component are set, so Unity runs the
        /// component's Awake and OnEnable only when the test calls SetActive(true), after its
        /// fields are wired.
        /// </summary>
        static GameObject ui(string name, Vector2 at, Type type = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            go.GetComponent<RectTransform>().anchoredPosition = at;
            if (type != null) go.AddComponent(type);
            return go;
        }

        /// <summary>
        /// Builds pointer data with no EventSystem and only a screen position set.
        /// </summary>
        static PointerEventData at(float x, float y) { return new PointerEventData(null) { position = new Vector2(x, y) }; }

        [Fact]
        public void axis_moves_and_space_or_the_button_jumps_once_per_collision()
        {
            var body = player();
            var jump = add<click_jump_button>("jump");
            EngineHost.set_axis("Horizontal", 1f);
            EngineHost.frame();
            // One frame with the axis at 1 gives an x velocity of 0.24, and it is still 0.24 at
            // the end although the axis was reset to 0.
            Assert.Equal(0.24f, body.velocity.x, 4);
            EngineHost.set_axis("Horizontal", 0f);

            EngineHost.press(KeyCode.Space);
            EngineHost.frame();
            // Space before any collision does not jump.
            Assert.Equal(0f, body.velocity.y);
            body.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("ground")));
            EngineHost.press(KeyCode.Space);
            EngineHost.frame();
            // After a collision one Space press sets y velocity to 10; the next Space and the
            // button press do nothing until another collision.
            Assert.Equal(10f, body.velocity.y, 4);
            EngineHost.press(KeyCode.Space);
            EngineHost.frame();
            jump.OnPointerDown(at(0, 0));
            Assert.Equal(10f, body.velocity.y, 4);

            body.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("wall")));
            jump.OnPointerDown(at(0, 0));
            jump.OnPointerDown(at(0, 0));
            // A new collision allows one more jump, taking y velocity from 10 to 20; the second
            // button press adds nothing.
            Assert.Equal(20f, body.velocity.y, 4);
            Assert.Equal(0.24f, body.velocity.x, 4);
        }

        [Fact]
        public void drag_pushes_until_release_and_the_centre_follows_the_touch_with_the_flag()
        {
            var body = player();
            var stick = ui("yaogan0", new Vector2(200, 200), typeof(yaogan_code));
            var stick_code = stick.GetComponent<yaogan_code>();
            stick.SetActive(true);
            var marker = ui("yaogan1", new Vector2(250, 200)).GetComponent<RectTransform>();
            var follower = ui("follower", new Vector2(0, 0), typeof(follow_yaogan1));
            follower.GetComponent<follow_yaogan1>().m_yaogan1 = marker;
            follower.GetComponent<follow_yaogan1>().m_yaogan0 = stick;
            follower.SetActive(true);
            EngineHost.frame();

            // Dragging 300 units right of the stick centre at (200, 200) gives an x velocity of
            // 1.2 after five frames, and release leaves it at 1.2.
            stick_code.OnPointerDown(at(200, 200));
            stick_code.OnDrag(at(500, 200));
            EngineHost.frames(5);
            Assert.Equal(1.2f, body.velocity.x, 4);
            stick_code.OnPointerUp(at(500, 200));
            EngineHost.frames(5);
            Assert.Equal(1.2f, body.velocity.x, 4);
            // The follower copies the marker's anchored position.
            Assert.Equal(new Vector2(250, 200), follower.GetComponent<RectTransform>().anchoredPosition);

            settings.moveable_scroll_flag = true;
            // With the flag set, a press elsewhere moves the stick centre to the press point and
            // moves the follower to that point plus the marker's 50 unit offset, giving (650,
            // 100).
            stick_code.OnPointerDown(at(600, 100));
            Assert.Equal(new Vector2(600, 100), stick_code.GetCentralPosition());
            EngineHost.frame();
            Assert.Equal(new Vector2(650, 100), follower.GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(1.2f, body.velocity.x, 4);
            // A drag 50 units left of the new centre changes x velocity from 1.2 to 1.08.
            stick_code.OnDrag(at(550, 100));
            EngineHost.frame();
            Assert.Equal(1.08f, body.velocity.x, 4);
            // Deactivating the stick returns its centre to (200, 200).
            stick.SetActive(false);
            Assert.Equal(new Vector2(200, 200), stick_code.GetCentralPosition());
        }
    }
}
