/*
 * Wraps a Selectable on the same GameObject. Unity's select and deselect events are forwarded into
 * Select and Deselect, which track the selected state and raise Action callbacks. Pointer enter
 * and exit raise their own callbacks. Normal and highlighted colors can be set from code or the
 * inspector. Awake must run before any select or color call because it fetches the Selectable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;

[RequireComponent(typeof(Selectable))]
[ExecuteInEditMode]
public class UISelectableViewController : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// When true, Select also makes this object the EventSystem's selected object instead of only
    /// showing the selected look.
    /// </summary>
    public bool coreSelectable;

    protected Selectable selectable;
    [SerializeField]
    [OnValueChanged("UpdateNormalColor")]
    private Color normalColor;
    [SerializeField]
    [OnValueChanged("UpdateSelectedColor")]
    private Color selectedColor;

    private event Action selectEvent;
    private event Action deselectEvent;
    private event Action pointerEnterEvent;
    private event Action pointerExitEvent;

    /// <summary>
    /// Deselect acts only on a change from selected to unselected; OnEnable resets the flag.
    /// </summary>
    private bool selected;

    public virtual void Awake()
    {
        selectable = GetComponent<Selectable>();
    }

    public virtual void OnEnable()
    {
        selected = false;
    }

    [Button]
    public void Select()
    {
        if (!coreSelectable)
        {
            // OnSelect(null) applies only the selectable's visual selected state and leaves the
            // EventSystem selection unchanged.
            selectable.OnSelect(null);
        }
        else
        {
            selectable.Select();
            selectable.OnSelect(null);
        }

        // Select has no already-selected guard, so select listeners fire on every call, while
        // Deselect fires only after a real selection.
        if (selectEvent != null)
        {
            selectEvent();
        }

        selected = true;
    }

    [Button]
    public void Deselect()
    {
        if (!selected)
        {
            return;
        }

        selected = false;
        selectable.OnDeselect(null);
        if (deselectEvent != null)
        {
            deselectEvent();
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        Select();
    }

    public void OnDeselect(BaseEventData eventData)
    {
        Deselect();
    }

    /// <summary>
    /// Highlight changes only the look; it raises no events and leaves the selected flag alone.
    /// </summary>
    public void Highlight()
    {
        selectable.OnSelect(null);
    }

    public void StopHighlight()
    {
        selectable.OnDeselect(null);
    }

    public void SetNormalColor(Color color)
    {
        normalColor = color;
        UpdateNormalColor();
    }

    private void UpdateNormalColor()
    {
        // ColorBlock is a struct, so it is copied, changed and assigned back for the Selectable to
        // see the new color.
        ColorBlock colors = selectable.colors;
        colors.normalColor = normalColor;
        selectable.colors = colors;
    }

    public void SetSelectedColor(Color color)
    {
        selectedColor = color;
        UpdateSelectedColor();
    }

    private void UpdateSelectedColor()
    {
        ColorBlock colors = selectable.colors;
        // The selected color is stored in the highlighted slot of the color block.
        colors.highlightedColor = selectedColor;
        selectable.colors = colors;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The null check is needed because an event with no subscribers is null.
        if (pointerEnterEvent != null)
        {
            pointerEnterEvent();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (pointerExitEvent != null)
        {
            pointerExitEvent();
        }
    }

    /// <summary>
    /// Adding the same callback twice makes it run twice, and each remove takes away one copy.
    /// </summary>
    public void AddPointerEnterCallback(Action callback)
    {
        pointerEnterEvent += callback;
    }

    public void AddPointerExitCallback(Action callback)
    {
        pointerExitEvent += callback;
    }

    public void AddSelectCallback(Action callback)
    {
        selectEvent += callback;
    }

    public void AddDeselectCallback(Action callback)
    {
        deselectEvent += callback;
    }

    public void RemovePointerEnterCallback(Action callback)
    {
        pointerEnterEvent -= callback;
    }

    public void RemovePointerExitCallback(Action callback)
    {
        pointerExitEvent -= callback;
    }

    public void RemoveSelectCallback(Action callback)
    {
        selectEvent -= callback;
    }

    public void RemoveDeselectCallback(Action callback)
    {
        deselectEvent -= callback;
    }
}
