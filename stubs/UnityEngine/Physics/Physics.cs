// Stand-in for the Unity engine's 3D physics queries (UnityEngine.Physics, Collider, SphereCollider,
// RaycastHit): no simulation; a ray cast answers from the active sphere colliders on the asked layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Object o in EngineLoop.FindLive(typeof(SphereCollider)))
            {
                var s = (SphereCollider)o;
                if (!s.enabled || (layerMask & (1 << s.gameObject.layer)) == 0) continue;
                Vector3 c = s.transform.TransformPoint(s.center);
                Vector3 scale = s.transform.lossyScale;
                float r = s.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                Vector3 m = ray.origin - c;
                float b = Vector3.Dot(m, ray.direction), disc = b * b - (m.sqrMagnitude - r * r);
                if (disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                // An origin inside the sphere gives a hit at distance 0 here; Unity's Raycast does
                // not report colliders that its ray starts inside.
                if (t < 0f) t = 0f;
                if (t > maxDistance || -b + Math.Sqrt(disc) < 0) continue;
                Vector3 p = ray.GetPoint(t);
                hits.Add(new RaycastHit { collider = s, point = p, normal = (p - c).normalized, distance = t });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }
    }
}
