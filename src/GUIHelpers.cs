using UnityEngine;

/// <summary>
/// Placement of immediate-mode GUI areas on the screen.
/// </summary>
public static class GUIHelpers
{
    public enum Alignment
    {
        TOPRIGHT,
    }

    /// <summary>
    /// A screen rect of the given size against the edges the alignment names (GUI y runs down
    /// from the top of the screen).
    /// </summary>
    public static Rect AlignRect(float width, float height, Alignment alignment)
    {
        // TOPRIGHT is the one alignment: against the top and right edges.
        return new Rect(Screen.width - width, 0f, width, height);
    }
}
