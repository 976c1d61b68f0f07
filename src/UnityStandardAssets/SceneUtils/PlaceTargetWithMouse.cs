using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public float surfaceOffset = 1.5f;// the y position off the ground.
        public GameObject setTargetOn; // allow a target to be placed directly.
        // Update is called once per frame

        void Update ()
        {
            // do we have a finger/ mouse down?
            if (Input.GetMouseButtonDown (0)) {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
                if (Physics.Raycast ( ray, out hit)) {
                    // Lifts the target off the hit surface along its normal, so a floor hit at y=0
                    // with normal up lands at y=1.5.
                    transform.position = hit.point + hit.normal * surfaceOffset;
                    if (setTargetOn != null) {
                        // SendMessage logs an error if the receiver has no SetTarget method.
                        setTargetOn.SendMessage ("SetTarget", transform);
                    }
                }
            }
        }
    }
}
