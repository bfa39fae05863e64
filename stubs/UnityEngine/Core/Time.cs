// Stand-in for UnityEngine.Time (Unity engine): the frame clock, advanced by EngineLoop.
namespace UnityEngine
{
    public static class Time
    {
        static float s_DeltaTime;
        internal static bool inFixedStep;

        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        /// <summary>The frame's scaled delta; fixedDeltaTime inside FixedUpdate.</summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : s_DeltaTime; }
            internal set { s_DeltaTime = value; }
        }
    }
}
