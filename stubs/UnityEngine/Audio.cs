// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip as plain state; a
// source "plays" for its clip's length of game time (nothing is heard).
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0 }
    public enum AudioVelocityUpdateMode { Auto = 0 }

    public class AudioClip : Object
    {
        internal float lengthValue = 1f;
        public float length { get { return lengthValue; } }
        public int frequency = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public bool bypassEffects;
        public float dopplerLevel = 1f;
        public bool ignoreListenerPause;
        public bool ignoreListenerVolume;
        public float maxDistance = 500f;
        public float minDistance = 1f;
        public float pan;
        public float panLevel = 1f;
        public int priority = 128;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public float spread;
        public AudioVelocityUpdateMode velocityUpdateMode = AudioVelocityUpdateMode.Auto;

        bool playing, paused;
        float delay;
        float timeValue;

        /// <summary>Clips given to PlayOneShot, in order.</summary>
        public System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();

        public bool isPlaying { get { return playing && !paused; } }
        public float time { get { return timeValue; } set { timeValue = value; } }
        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(timeValue * clip.frequency); }
            set { timeValue = clip == null ? 0f : (float)value / clip.frequency; }
        }

        // A stopped source starts where `time` was set (Stop and the clip's end set it back to 0);
        // a playing or paused one starts over.
        public void Play()
        {
            if (clip == null) return;
            if (playing) timeValue = 0f;
            playing = true; paused = false; delay = 0f;
        }
        public void PlayDelayed(float seconds) { Play(); delay = seconds; }
        public void Stop() { playing = false; paused = false; timeValue = 0f; }
        public void Pause() { if (playing) paused = true; }
        public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
        /// <summary>
        /// The clip is only recorded in oneShots and volumeScale is ignored, so nothing plays and
        /// isPlaying is unchanged; Unity plays the clip over the source's current sound at the
        /// scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { if (oneShot != null) oneShots.Add(oneShot); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.volume = volume;
            s.Play();
            Destroy(go, clip.length);
        }

        internal override void EngineTick(float deltaTime)
        {
            if (!playing || paused || !enabled) return;
            if (delay > 0f) { delay -= deltaTime; return; }
            // Playback here follows the game time handed in by EngineHost.Step, so Time.timeScale
            // slows or stops it; in Unity, Time.timeScale does not slow or stop an AudioSource.
            timeValue += deltaTime * pitch;
            if (clip == null || timeValue < clip.length) return;
            if (loop && clip.length > 0f) timeValue %= clip.length;
            else { playing = false; timeValue = 0f; }
        }

        internal override void ResetAfterClone(GameObject owner)
        {
            base.ResetAfterClone(owner);
            playing = paused = false;
            timeValue = 0f;
            oneShots = new System.Collections.Generic.List<AudioClip>();
        }
    }
}
