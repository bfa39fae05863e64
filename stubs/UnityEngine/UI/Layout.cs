// Stand-in for UnityEngine.UI's layout and scrolling components (Unity engine): LayoutGroup and its kinds,
// LayoutElement, ScrollRect. Layouts are not computed; each keeps its settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1f;
    }

    public class ScrollRect : UIBehaviour
    {
        float m_Vertical = 1f;

        public RectTransform content { get; set; }
        public float verticalNormalizedPosition { get { return m_Vertical; } set { m_Vertical = Mathf.Clamp01(value); } }
    }
}
