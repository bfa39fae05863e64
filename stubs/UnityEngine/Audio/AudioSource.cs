// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity engine): nothing sounds; a source
// keeps its settings and plays for its clip's length (looping ones until stopped), by the frame clock.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        float startedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float time
        {
            get { return isPlaying ? (Time.time - startedAt) * pitch % (clip != null && clip.length > 0f ? clip.length : float.MaxValue) : 0f; }
            set { if (isPlaying) startedAt = Time.time - value / (pitch == 0f ? 1f : pitch); }
        }

        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f || clip == null) return false;
                return loop || (Time.time - startedAt) * pitch < clip.length;
            }
        }

        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1f; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
