// Stand-in for UnityEngine.Collider2D and its shapes (Unity engine): circle, box and edge colliders give
// their world-space shape (through their transform) to Physics2D's queries; composite and tilemap
// colliders have none here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal virtual Shape2D WorldShape() { return null; }

        internal Vector2 World(Vector2 local) { return transform.TransformPoint(local); }

        internal float WorldScale
        {
            get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }

        /// <summary>The active colliders that overlap this one and pass the filter.</summary>
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int n = 0;
            foreach (Collider2D other in Physics2D.Overlapping(this))
            {
                if (n >= results.Length) break;
                if (contactFilter.useLayerMask && (contactFilter.layerMask.value & (1 << other.gameObject.layer)) == 0) continue;
                if (!contactFilter.useTriggers && other.isTrigger) continue;
                results[n++] = other;
            }
            return n;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Shape2D WorldShape() { return Shape2D.Circle(World(offset), radius * WorldScale); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Shape2D WorldShape()
        {
            Vector2 h = size * 0.5f;
            return Shape2D.Poly(new[]
            {
                World(offset + new Vector2(-h.x, -h.y)), World(offset + new Vector2(h.x, -h.y)),
                World(offset + new Vector2(h.x, h.y)), World(offset + new Vector2(-h.x, h.y))
            }, true);
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        internal override Shape2D WorldShape()
        {
            var world = new List<Vector2>();
            foreach (Vector2 p in points) world.Add(World(offset + p));
            return Shape2D.Poly(world.ToArray(), false);
        }
    }

    /// <summary>Merges the shapes of the colliders used by it; the merge is not worked out here.</summary>
    public class CompositeCollider2D : Collider2D
    {
        public void GenerateGeometry() { }
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 centroid { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>What a collision message carries; made by whoever plays the engine's part.</summary>
    public class Collision2D
    {
        public Collision2D(Collider2D collider, Collider2D otherCollider, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            this.relativeVelocity = relativeVelocity;
        }

        /// <summary>The incoming collider (the other object's).</summary>
        public Collider2D collider { get; }
        /// <summary>This object's collider.</summary>
        public Collider2D otherCollider { get; }
        public Vector2 relativeVelocity { get; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// Only stores forceMagnitude and applies no force, whereas Unity pushes or pulls bodies inside
    /// its trigger colliders.
    /// </summary>
    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude { get; set; }
    }
}
