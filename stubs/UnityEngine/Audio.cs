// Stand-in for the Unity engine: AudioSource, AudioClip, AudioListener (state only, no sound)
namespace UnityEngine
{
    public class AudioClip : Object { public float length { get; set; } = 1f; }

    public class AudioSource : Behaviour
    {
        float started = -1, oneShotEnd = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        // Playing lasts the clip's length (scaled time) unless looping; no clip plays until stopped. A one-shot plays its clip's length (1 s without one).
        public bool isPlaying => started >= 0 && (loop || clip == null || Time.time - started < clip.length) || Time.time < oneShotEnd;
        public void Play() => started = Time.time;
        public void Stop() => started = -1;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => oneShotEnd = Mathf.Max(oneShotEnd, Time.time + (clip == null ? 1f : clip.length));
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
