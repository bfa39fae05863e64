// Stand-in for UnityEngine.Canvas, CanvasGroup and RectTransform (Unity engine): the UI's layout values,
// kept and related as the engine relates them (a RectTransform's rect from its size and pivot; its
// anchored position is its local position from the anchor point in the parent's rect).
using System;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public Camera worldCamera { get; set; }
        public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);

        /// <summary>Layouts are not computed, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return m_AnchorMin; } set { Keep(() => m_AnchorMin = value); } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Keep(() => m_AnchorMax = value); } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        /// <summary>Changes an anchor value keeping the anchored position.</summary>
        void Keep(Action change)
        {
            Vector2 anchored = anchoredPosition;
            change();
            anchoredPosition = anchored;
        }

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        Vector2 AnchorPoint
        {
            get
            {
                Rect r = ParentRect;
                Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
                return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 l = localPosition; return new Vector2(l.x, l.y) - AnchorPoint; }
            set { Vector2 p = AnchorPoint + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect.size);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                m_SizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                m_SizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, m_Pivot);
            }
        }
    }
}
