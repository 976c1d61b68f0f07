// Stands in for the Xffect plug-in's XffectComponent (an effect renderer) as src/ uses it: the
// effect shows or not; nothing is drawn.
using UnityEngine;

namespace Xft
{
    public class XffectComponent : MonoBehaviour
    {
        bool shows = true;
        float stop_left = -1f;

        public bool showing { get { return shows; } }

        public void Active() { shows = true; stop_left = -1f; }

        public void DeActive() { shows = false; stop_left = -1f; }

        // The effect fades out and is gone after the given time.
        public void StopSmoothly(float fadeTime) { stop_left = fadeTime; }

        protected internal override void engine_frame()
        {
            if (stop_left < 0f) return;
            stop_left -= Time.deltaTime;
            if (stop_left <= 0f) { shows = false; stop_left = -1f; }
        }
    }
}
