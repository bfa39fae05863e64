/*
 * Each method reads the local position, changes one component and writes the whole vector back,
 * keeping the other two values.
 */
using UnityEngine;

namespace Gardaro.Core
{
    /// <summary>
    /// Sets one axis of a transform's local position, keeping the other two.
    /// </summary>
    public static class TransformExtensions
    {
        public static void SetLocalX(this Transform transform, float x)
        {
            // localPosition returns a Vector3 struct by value, so the copy must be assigned back;
            // changing transform.localPosition.x directly would not compile.
            var position = transform.localPosition;
            position.x = x;
            transform.localPosition = position;
        }

        public static void SetLocalY(this Transform transform, float y)
        {
            var position = transform.localPosition;
            position.y = y;
            transform.localPosition = position;
        }

        public static void SetLocalZ(this Transform transform, float z)
        {
            var position = transform.localPosition;
            position.z = z;
            transform.localPosition = position;
        }
    }
}
