// Stand-in for UnityEngine.Physics2D (Unity engine): no simulation. Its queries answer from the active,
// enabled colliders on the asked layers by their shape and position (Shape2D); ignored collider pairs
// and layer pairs are kept and leave contacts out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        /// <summary>
        /// Only stored; nothing is simulated whichever value it holds, whereas in Unity true steps
        /// physics on each fixed update.
        /// </summary>
        public static bool autoSimulation { get; set; } = true;
        public static bool queriesHitTriggers { get; set; } = true;

        internal static void Reset()
        {
            ignoredPairs.Clear();
            ignoredLayers.Clear();
            autoSimulation = true;
            queriesHitTriggers = true;
        }

        static IEnumerable<(Collider2D collider, Shape2D shape)> Active(int layerMask)
        {
            foreach (Object o in EngineLoop.FindLive(typeof(Collider2D)))
            {
                var c = (Collider2D)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                Shape2D s = c.WorldShape();
                if (s != null) yield return (c, s);
            }
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            int n = 0;
            foreach (var (c, s) in Active(layerMask))
            {
                if (n >= results.Length) break;
                if (s.OverlapsCircle(point, radius)) results[n++] = c;
            }
            return n;
        }

        /// <summary>
        /// With several colliders at the point, this returns whichever Active yields first; Unity
        /// returns the one with the lowest Z.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            foreach (var (c, s) in Active(layerMask))
                if (s.Contains(point)) return c;
            return null;
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return CircleCastNonAlloc(origin, 0f, direction, results, distance, layerMask);
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var (c, s) in Active(layerMask))
            {
                if (!s.Cast(origin, radius, dir, distance, out float d, out Vector2 normal)) continue;
                Vector2 centroid = origin + dir * d;
                hits.Add(new RaycastHit2D
                {
                    collider = c, distance = d, normal = normal, centroid = centroid,
                    point = d == 0f ? origin : centroid - normal * radius,
                    fraction = float.IsInfinity(distance) || distance == 0f ? 0f : d / distance
                });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }

        /// <summary>The other active colliders whose shapes overlap this one's.</summary>
        internal static IEnumerable<Collider2D> Overlapping(Collider2D collider)
        {
            Shape2D mine = collider.WorldShape();
            if (mine == null) yield break;
            foreach (var (c, s) in Active(AllLayers))
                if (c != collider && s.Overlaps(mine)) yield return c;
        }

        /// <summary>The touching (non-trigger, not ignored) colliders; each normal points from the other collider to this one.</summary>
        public static int GetContacts(Collider2D collider, ContactPoint2D[] contacts)
        {
            int n = 0;
            if (collider.isTrigger) return 0;
            Shape2D mine = collider.WorldShape();
            foreach (Collider2D other in Overlapping(collider))
            {
                if (n >= contacts.Length) break;
                if (other.isTrigger || GetIgnoreCollision(collider, other) || GetIgnoreLayerCollision(collider.gameObject.layer, other.gameObject.layer)) continue;
                Shape2D theirs = other.WorldShape();
                // The point is the midpoint of the two shape centers and the normal is the
                // direction between them, not a true contact; Unity reports the contact points
                // found by its last simulation step.
                contacts[n++] = new ContactPoint2D
                {
                    collider = other, otherCollider = collider,
                    normal = (mine.center - theirs.center).normalized,
                    point = (mine.center + theirs.center) * 0.5f
                };
            }
            return n;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) { ignoredPairs.Add((collider1, collider2)); ignoredPairs.Add((collider2, collider1)); }
            else { ignoredPairs.Remove((collider1, collider2)); ignoredPairs.Remove((collider2, collider1)); }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) { return ignoredPairs.Contains((collider1, collider2)); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers.Contains((layer1, layer2)); }
    }
}
