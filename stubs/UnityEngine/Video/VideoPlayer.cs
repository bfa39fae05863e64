// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): nothing is shown; it keeps whether it plays.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
