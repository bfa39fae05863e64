/*
 * Base class for selectable inventory menu entries. Subclasses supply UpdateView and HandleInput,
 * and can override the OnSelect and OnDeselect hooks. SetSelected stores the flag, runs the
 * matching hook, then shows or hides the optional paws view. The text color properties return
 * either this item's override colors or the shared settings-menu colors.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class InventoryMenuItem : MonoBehaviour, IInputHandler
{
    [SerializeField] private PawsViewController paws;
    protected bool isSelected;

    protected Color normalTextColor
    {
        get { return overrideTextColors ? overrideNormalTextColor : InventoryConfig.Instance.settingsMenu.normalItemColor; }
    }

    protected Color selectedTextColor
    {
        get { return overrideTextColors ? overrideSelectedTextColor : InventoryConfig.Instance.settingsMenu.selectedItemColor; }
    }

    /// <summary>
    /// When true, both color properties return the values passed to SetOverrideColors; until that
    /// call they hold the default Color.
    /// </summary>
    public bool overrideTextColors;
    private Color overrideNormalTextColor;
    private Color overrideSelectedTextColor;

    public Relay<PointerEventData> OnPointerEnterRelay =
        new Relay<PointerEventData>();

    public Relay<PointerEventData> OnPointerExitRelay =
        new Relay<PointerEventData>();


    public void SetOverrideColors(Color normal, Color selected)
    {
        overrideNormalTextColor = normal;
        overrideSelectedTextColor = selected;
    }

    public abstract void UpdateView();

    public abstract bool HandleInput(int playerId, UIInputActions action);

    protected virtual void OnSelect()
    {
    }

    protected virtual void OnDeselect()
    {
    }

    /// <summary>
    /// The subclass hook runs before the paws view changes. A null paws reference only skips the
    /// show/hide step.
    /// </summary>
    public void SetSelected(bool selected)
    {
        isSelected = selected;
        if (isSelected)
        {
            OnSelect();
        }
        else
        {
            OnDeselect();
        }

        if (paws != null)
        {
            if (isSelected)
            {
                paws.Show();
            }
            else
            {
                paws.Hide();
            }
        }
    }
}
