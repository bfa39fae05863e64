// Stand-in for UnityEngine.Animation, AnimationClip and AnimationEvent (Unity engine): no clip runs. The
// legacy Animation keeps its clips by name and which one was played, for its length by the frame clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        /// <summary>
        /// Settable here, defaulting to one second; Unity's length is read-only and comes from the
        /// clip.
        /// </summary>
        public float length { get; set; } = 1f;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float startedAt;

        public AnimationClip clip { get; set; }
        public AnimationCullingType cullingType { get; set; }

        public bool isPlaying => playing != null && Time.time - startedAt < playing.length;

        public bool IsPlaying(string name)
        {
            return isPlaying && clips.TryGetValue(name, out AnimationClip c) && c == playing;
        }

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        /// <summary>
        /// Ignores mode: one clip is tracked and each call replaces it, whereas Unity with
        /// StopSameLayer keeps animations on other layers playing.
        /// </summary>
        public bool Play(PlayMode mode)
        {
            if (clip == null) return false;
            Start(clip);
            return true;
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            if (!clips.TryGetValue(animation, out AnimationClip c) && (clip == null || clip.name != animation)) return false;
            Start(c ?? clip);
            return true;
        }

        void Start(AnimationClip c)
        {
            playing = c;
            startedAt = Time.time;
        }

        public void Stop() { playing = null; }
    }
}
