// Stand-in for UnityEngine.EventSystems (Unity engine): the UI event system (EventSystem.current, the
// selected object, which it tells through ISelectHandler / IDeselectHandler, and the UI raycast: which
// raycast-target graphics lie under a screen point), the event data and the handler interfaces.
// Pointer events are sent by whoever plays the engine's part.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public Vector2 screenPosition { get; set; }
        public int index { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        GameObject selected;

        /// <summary>The enabled event system on an active object.</summary>
        public static EventSystem current
        {
            get
            {
                foreach (Object o in EngineLoop.FindLive(typeof(EventSystem)))
                    if (((EventSystem)o).enabled) return (EventSystem)o;
                return null;
            }
        }

        /// <summary>The raycast-target graphics on enabled canvases under the pointer's screen position, in the order found.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Object o in EngineLoop.FindLive(typeof(Graphic)))
            {
                var g = (Graphic)o;
                if (!g.enabled || !g.raycastTarget || g.rectTransform == null || !Reachable(g)) continue;
                if (!Covers(g, eventData.position)) continue;
                raycastResults.Add(new RaycastResult { gameObject = g.gameObject, screenPosition = eventData.position, index = raycastResults.Count });
            }
        }

        static bool Reachable(Graphic g)
        {
            Canvas canvas = g.GetComponentInParent<Canvas>();
            if (canvas == null || !canvas.enabled) return false;
            foreach (CanvasGroup group in g.GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.blocksRaycasts) return false;
            return true;
        }

        /// <summary>Whether the graphic's rect, placed on screen, holds the point: through the canvas camera if it
        /// has one, else as an overlay canvas that fills the screen, its pivot at the screen's centre.</summary>
        static bool Covers(Graphic g, Vector2 screen)
        {
            RectTransform rt = g.rectTransform;
            Rect r = rt.rect;
            Canvas canvas = g.GetComponentInParent<Canvas>();
            Camera cam = canvas.worldCamera;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector2 corner in new[] { r.min, r.max, new Vector2(r.xMin, r.yMax), new Vector2(r.xMax, r.yMin) })
            {
                Vector3 p = rt.TransformPoint(corner);
                if (cam != null) p = cam.WorldToScreenPoint(p);
                else p = canvas.transform.InverseTransformPoint(p) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
                minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
            }
            return screen.x >= minX && screen.x <= maxX && screen.y >= minY && screen.y <= maxY;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (this.selected == selected) return;
            var data = new BaseEventData(this);
            if (this.selected != null)
                foreach (IDeselectHandler h in this.selected.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
            this.selected = selected;
            if (selected != null)
                foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(data);
        }
    }
}
