// Stand-in for UnityEngine.Renderer, SpriteRenderer, LineRenderer and TrailRenderer (Unity engine): nothing
// is drawn; each keeps what it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }

        /// <summary>Nothing is drawn, so it counts as seen while enabled on an active object.</summary>
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;

        /// <summary>The renderer's own material, made on first use as the engine does.</summary>
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] m_Positions = new Vector3[2];

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void Clear() { points.Clear(); }
    }
}
