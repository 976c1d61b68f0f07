// Stands in for UnityEngine's audio as src/ uses it: AudioSource and AudioClip. No sound is made;
// a source plays its clip for the clip's length (scaled time), or until Stop when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float clip_length;

        // The host makes the clips that the Editor would import.
        public AudioClip(string name, float length) { this.name = name; clip_length = length; }

        public float length { get { return clip_length; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool playOnAwake = true;
        bool playing;
        float play_time;

        public bool isPlaying { get { return playing; } }

        // Unity plays nothing without a clip.
        public void Play() { playing = clip != null; play_time = 0f; }

        public void Stop() { playing = false; }

        protected internal override void engine_frame()
        {
            if (!playing || loop) return;
            play_time += Time.deltaTime;
            if (clip == null || play_time >= clip.length) playing = false;
        }
    }
}
