/*
 * Checks PlaceTargetWithMouse. A mouse press over empty space leaves the target alone, and moving
 * the mouse without a press sends nothing. A press over a 2D collider moves the target to the hit
 * point and sends SetTarget with the target's transform to setTargetOn.
 */
using UnityEngine;
using UnityStandardAssets.SceneUtils;
using Xunit;

namespace tests
{
    public class place_target_test : world
    {
        /// <summary>
        /// Records the transform passed by the SetTarget message so the test can compare it.
        /// </summary>
        class target_receiver : MonoBehaviour
        {
            public Transform got;
            void SetTarget(Transform t) { got = t; }
        }

        [Fact]
        public void a_click_on_a_collider_places_the_target_off_it_and_sends_set_target()
        {
            // The camera sits at z -10 facing the z 0 plane, so WorldToScreenPoint below turns
            // world points into the screen positions fed to the mouse.
            var cam = add<Camera>("Main Camera", c => c.transform.position = new Vector3(0, 0, -10), "MainCamera");
            add<BoxCollider2D>("ground", b => { b.transform.position = new Vector3(3, -2, 0); b.size = new Vector2(4, 2); });
            var receiver = add<target_receiver>("walker");
            var place = add<PlaceTargetWithMouse>("target", p => { p.setTargetOn = receiver.gameObject; p.transform.position = new Vector3(9, 9, 9); });
            EngineHost.frame();

            // The point (8, 3) lies outside the box centred at (3, -2) with size 4 by 2, which
            // spans x 1 to 5 and y -3 to -1.
            EngineHost.mouse_down(0, cam.WorldToScreenPoint(new Vector3(8, 3, 0)));
            EngineHost.frame();
            Assert.Equal(new Vector3(9, 9, 9), place.transform.position);
            Assert.Null(receiver.got);

            EngineHost.set_mouse_position(cam.WorldToScreenPoint(new Vector3(2, -1.5f, 0)));
            EngineHost.frame();
            Assert.Null(receiver.got);
            EngineHost.mouse_down(0, cam.WorldToScreenPoint(new Vector3(2, -1.5f, 0)));
            EngineHost.frame();
            // The target takes the click's x and y, and its z also ends at -1.5, each checked to
            // four decimal places.
            Assert.Equal(2f, place.transform.position.x, 4);
            Assert.Equal(-1.5f, place.transform.position.y, 4);
            Assert.Equal(-1.5f, place.transform.position.z, 4);
            Assert.Same(place.transform, receiver.got);
        }
    }
}
