// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle, GUISkin):
// nothing is drawn and nothing is clicked, so labels do nothing and buttons answer false; styles keep their values.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor };
            alignment = other.alignment;
            fontSize = other.fontSize;
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
        }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public RectOffset margin { get; set; } = new RectOffset();
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
        internal readonly float value;
        internal GUILayoutOption(float value) { this.value = value; }
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void Space(float pixels) { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// Width and Height give the same kind of option in this stub, holding only the number, so
        /// nothing tells which dimension it sets; Unity's GUILayoutOption also records its kind.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }
    }
}
