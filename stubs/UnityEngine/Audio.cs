// Stand-in for the Unity engine: AudioSource, AudioClip, AudioListener (state only, no sound)
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool playing;
        float oneShotEnd;
        public AudioClip clip { get; }
        // There are no clips here: Play plays until Stop; a one-shot plays for 1 s (scaled time).
        public bool isPlaying => playing || Time.time < oneShotEnd;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => oneShotEnd = Time.time + 1;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
