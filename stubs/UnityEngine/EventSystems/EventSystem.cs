// Stand-in for UnityEngine.EventSystems (Unity engine): the UI event system (EventSystem.current, the
// selected object, which it tells through ISelectHandler / IDeselectHandler), the event data and the
// handler interfaces. Pointer events are sent by whoever plays the engine's part.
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
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }

        internal EventSystem currentInputModule { get; }
        public GameObject selectedObject => currentInputModule?.currentSelectedGameObject;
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
        public int pointerId { get; set; }
        public int clickCount { get; set; }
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

        public GameObject currentSelectedGameObject => selected;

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
