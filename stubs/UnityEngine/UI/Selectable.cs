// Stand-in for UnityEngine.UI's controls (Unity engine): Selectable, ColorBlock, Button, Slider. A button
// click (OnPointerClick with the left button, by whoever plays the engine's part) calls onClick; a slider
// keeps its value within its range and reports changes through onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }

    }

    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f) };
        public bool interactable { get; set; } = true;

        public virtual void Select()
        {
            // With no current EventSystem, this stub calls OnSelect(null) directly, whereas
            // Unity's Selectable.Select does nothing in that case.
            EventSystem es = EventSystem.current;
            if (es != null) es.SetSelectedGameObject(gameObject);
            else OnSelect(null);
        }

        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // This stub checks only the button's own interactable flag; Unity also treats a button
            // as not interactable when a parent CanvasGroup has interactable set to false.
            if (eventData.button != PointerEventData.InputButton.Left || !interactable || !isActiveAndEnabled) return;
            onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_Value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }
}
