// Stand-in for UnityEngine.Audio.AudioMixerGroup (Unity engine): a mixer group an AudioSource is routed to.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
