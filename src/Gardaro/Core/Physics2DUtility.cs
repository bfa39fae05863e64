using UnityEngine;

namespace Gardaro.Core
{
    /// <summary>
    /// 2D overlap and steering queries that share result buffers, so a query makes no garbage.
    /// The arrays returned are those buffers: read them before the next query.
    /// </summary>
    public static class Physics2DUtility
    {
        private const int MaxResults = 64;
        /// <summary>
        /// Turns tried by ObstacleAvoidanceScan on each side of the wanted direction.
        /// </summary>
        private const int AvoidanceSteps = 5;
        private const float AvoidanceStepDegrees = 30f;

        private static readonly Collider2D[] colliders = new Collider2D[MaxResults];
        private static readonly RaycastHit2D[] hits = new RaycastHit2D[8];

        /// <summary>
        /// The colliders on the layers of layerMask that overlap the circle; the first count
        /// entries are this query's.
        /// </summary>
        public static Collider2D[] OverlapCircle(Vector3 position, float radius, int layerMask, out int count)
        {
            count = Physics2D.OverlapCircleNonAlloc(position, radius, colliders, layerMask);

            return colliders;
        }

        /// <summary>
        /// How many colliders on the layers of layerMask overlap the circle.
        /// </summary>
        public static int OverlapCircle(Vector3 position, float radius, int layerMask)
        {
            return Physics2D.OverlapCircleNonAlloc(position, radius, colliders, layerMask);
        }

        /// <summary>
        /// Casts a circle of the given radius over distance along direction (a unit vector); if
        /// something on layerMask is in the way, tries directions turned further and further to
        /// either side and returns the first clear one. When none is clear the direction is kept.
        /// </summary>
        public static Vector3 ObstacleAvoidanceScan(Vector3 position, Vector3 direction, float radius, float distance, int layerMask)
        {
            if (IsClear(position, direction, radius, distance, layerMask))
            {
                return direction;
            }

            for (int step = 1; step <= AvoidanceSteps; step++)
            {
                float angle = step * AvoidanceStepDegrees * Mathf.Deg2Rad;

                var left = Rotate(direction, angle);
                if (IsClear(position, left, radius, distance, layerMask))
                {
                    return left;
                }

                var right = Rotate(direction, -angle);
                if (IsClear(position, right, radius, distance, layerMask))
                {
                    return right;
                }
            }

            return direction;
        }

        /// <summary>
        /// Colliders the circle already overlaps at its start (the unit's own among them) are
        /// not in the way.
        /// </summary>
        private static bool IsClear(Vector3 position, Vector3 direction, float radius, float distance, int layerMask)
        {
            int count = Physics2D.CircleCastNonAlloc(position, radius, direction, hits, distance, layerMask);
            for (int i = 0; i < count; i++)
            {
                if (hits[i].distance > 0f)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns the vector in the XY plane, counter-clockwise by radians.
        /// </summary>
        private static Vector3 Rotate(Vector3 v, float radians)
        {
            float cos = Mathf.Cos(radians);
            float sin = Mathf.Sin(radians);

            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }
}
