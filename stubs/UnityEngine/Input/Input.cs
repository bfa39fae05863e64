// Stand-in for UnityEngine.Input, Touch and TouchPhase (Unity engine): answers from the key, mouse,
// axis and touch state that the driver (EngineLoop.SetKey, SetMouseButton, ...) is given; none unless given.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>Held keys and mouse buttons, for the Rewired stand-in (which reads the devices as the engine sees them).</summary>
        internal static bool GetKey(KeyCode key) { return held.Contains(key); }
        internal static IEnumerable<KeyCode> HeldKeys { get { return held; } }
        internal static IEnumerable<KeyCode> DownKeys { get { return down; } }

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed) held.Remove(key);
        }

        internal static void SetMouseButton(int button, bool pressed) { SetKey(KeyCode.Mouse0 + button, pressed); }
        internal static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>A press counts as "down" for the frame it was given before.</summary>
        internal static void EndFrame() { down.Clear(); }

        /// <summary>Raised as the input state is cleared, for the Rewired stand-in's device state.</summary>
        internal static event System.Action Cleared;

        internal static void Clear()
        {
            Cleared?.Invoke();
            held.Clear();
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }
}
