// Stand-in for UnityEngine.Screen, Resolution, SystemInfo and Cursor (Unity engine): a 1920x1080 desktop
// screen that keeps what it is set to, the machine's name, and the cursor's state.
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; } = true;
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

        /// <summary>
        /// A fixed list here; Unity returns the modes the monitor supports.
        /// </summary>
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 }
        };

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>
        /// Applies at once here; Unity switches only after the current frame, so width and height
        /// keep their old values until then.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "PC";
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
