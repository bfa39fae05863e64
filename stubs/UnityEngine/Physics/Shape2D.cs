// Part of the Unity engine stand-in: the world-space shape of a 2D collider (a circle, a closed polygon or an
// open chain of edges) and the overlap and cast tests that Physics2D's queries answer from.
using System;

namespace UnityEngine
{
    sealed class Shape2D
    {
        public bool isCircle;
        public Vector2 center;
        public float radius;
        public Vector2[] points;
        public bool closed;

        public static Shape2D Circle(Vector2 center, float radius) { return new Shape2D { isCircle = true, center = center, radius = radius }; }

        public static Shape2D Poly(Vector2[] points, bool closed)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in points) sum += p;
            return new Shape2D { points = points, closed = closed, center = points.Length > 0 ? sum / points.Length : Vector2.zero };
        }

        int SegmentCount => points.Length < 2 ? 0 : closed ? points.Length : points.Length - 1;
        void Segment(int i, out Vector2 a, out Vector2 b) { a = points[i]; b = points[(i + 1) % points.Length]; }

        public bool Contains(Vector2 p)
        {
            if (isCircle) return (p - center).sqrMagnitude <= radius * radius;
            if (!closed) return false;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }

        static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = ab.sqrMagnitude == 0f ? 0f : Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude);
            return (a + ab * t - p).magnitude;
        }

        public bool OverlapsCircle(Vector2 c, float r)
        {
            if (isCircle) return (c - center).magnitude <= r + radius;
            if (Contains(c)) return true;
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment(i, out Vector2 a, out Vector2 b);
                if (SegmentDistance(c, a, b) <= r) return true;
            }
            return false;
        }

        public bool Overlaps(Shape2D other)
        {
            if (isCircle) return other.OverlapsCircle(center, radius);
            if (other.isCircle) return OverlapsCircle(other.center, other.radius);
            foreach (Vector2 p in points) if (other.Contains(p)) return true;
            foreach (Vector2 p in other.points) if (Contains(p)) return true;
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment(i, out Vector2 a, out Vector2 b);
                for (int j = 0; j < other.SegmentCount; j++)
                {
                    other.Segment(j, out Vector2 c, out Vector2 d);
                    if (RaySegment(a, b - a, c, d, out float t) && t <= 1f) return true;
                }
            }
            return false;
        }

        /// <summary>Where origin + t * dir (t &gt;= 0) crosses the segment a-b.</summary>
        static bool RaySegment(Vector2 origin, Vector2 dir, Vector2 a, Vector2 b, out float t)
        {
            Vector2 e = b - a;
            float denom = dir.x * e.y - dir.y * e.x;
            t = 0f;
            if (Math.Abs(denom) < 1E-9f) return false;
            Vector2 d = a - origin;
            t = (d.x * e.y - d.y * e.x) / denom;
            float u = (d.x * dir.y - d.y * dir.x) / denom;
            return t >= 0f && u >= 0f && u <= 1f;
        }

        static bool RayCircle(Vector2 origin, Vector2 dir, Vector2 c, float r, out float t)
        {
            Vector2 m = origin - c;
            float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - r * r;
            t = 0f;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            return t >= 0f;
        }

        /// <summary>First hit of a ray (unit dir) within maxDistance; a start inside hits at 0.</summary>
        public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            return Cast(origin, 0f, dir, maxDistance, out distance, out normal);
        }

        /// <summary>First touch of a circle of radius r swept along the unit dir within maxDistance; a start overlapping touches at 0.</summary>
        public bool Cast(Vector2 origin, float r, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = float.MaxValue;
            normal = -dir;
            if (r > 0f ? OverlapsCircle(origin, r) : Contains(origin))
            {
                distance = 0f;
                return true;
            }
            float t;
            if (isCircle)
            {
                if (RayCircle(origin, dir, center, radius + r, out t)) { distance = t; normal = (origin + dir * t - center).normalized; }
            }
            else
            {
                for (int i = 0; i < SegmentCount; i++)
                {
                    Segment(i, out Vector2 a, out Vector2 b);
                    Vector2 n = new Vector2(a.y - b.y, b.x - a.x).normalized;
                    if (Vector2.Dot(n, origin - a) < 0f) n = -n;
                    if (RaySegment(origin, dir, a + n * r, b + n * r, out t) && t < distance) { distance = t; normal = n; }
                    if (r > 0f)
                        foreach (Vector2 v in new[] { a, b })
                            if (RayCircle(origin, dir, v, r, out t) && t < distance) { distance = t; normal = (origin + dir * t - v).normalized; }
                }
            }
            return distance <= maxDistance;
        }
    }
}
