// Stands in for the DebugExtension helper of the Unity asset store (debug drawing of shapes):
// only DrawCircle, drawn with Debug.DrawLine.
using UnityEngine;

public static class DebugExtension
{
    private const int Segments = 32;

    /// <summary>
    /// Draws a circle of the given radius around position, in the plane facing up.
    /// </summary>
    public static void DrawCircle(Vector3 position, Vector3 up, Color color, float radius)
    {
        Vector3 normal = up.normalized;
        // Any vector not parallel to the normal gives, crossed with it, one axis of the plane.
        Vector3 other = Mathf.Abs(normal.x) < 0.9f ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 1f, 0f);
        Vector3 axisA = Cross(normal, other).normalized * radius;
        Vector3 axisB = Cross(normal, axisA);

        Vector3 previous = position + axisA;
        for (int i = 1; i <= Segments; i++)
        {
            float angle = i * 2f * Mathf.PI / Segments;
            Vector3 next = position + axisA * Mathf.Cos(angle) + axisB * Mathf.Sin(angle);
            Debug.DrawLine(previous, next, color);
            previous = next;
        }
    }

    private static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
}
