/*
 * Menu row that cycles through a list of display strings, wrapping at both ends, and dispatches
 * the new index through OnMenuItemToggle on each step. Left input or the minus button steps back;
 * Right, Submit, the plus button or a click on the value steps forward, and each step also redraws
 * the row and plays the selection-changed sound from InventoryConfig. SetValues and
 * SetSelectionIndex only store state, without redrawing or dispatching, so UpdateView is needed to
 * show them. OnEnable attaches the pointer listeners and OnDisable removes the same set.
 */
using DG.Tweening;
using Gardaro.Localization;
using Rewired;
using Sigtrap.Relays;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleMenuItem : InventoryMenuItem
{
    /// <summary>
    /// Carries the new index into values after each Previous or Next; SetSelectionIndex does not
    /// raise it.
    /// </summary>
    public Relay<int> OnMenuItemToggle = new Relay<int>();

    /// <summary>
    /// When true the value text is laid out left-to-right even while the current language is
    /// right-to-left.
    /// </summary>
    public bool IgnoreRTL = false;

    [SerializeField] private TextMeshProUGUI label;

    [SerializeField] private Button menuItemButton;
    [SerializeField] private TextMeshProUGUI menuItemText;

    [SerializeField] private Button negativeButton;
    [SerializeField] private Button positiveButton;

    [SerializeField] private AnimatedButton[] animatedButtons;

    [SerializeField] private Image negativeButtonImage;
    [SerializeField] private Image positiveButtonImage;

    private UIBehaviour[] uiItems;

    [SerializeField] private TextMeshProUGUI mouseOverHitbox;

    /// <summary>
    /// Index into values; it must be in range whenever UpdateView runs, since the array is indexed
    /// directly, and SetSelectionIndex stores it without a range check.
    /// </summary>
    private int selectionIndex;
    /// <summary>
    /// Must be non-null and non-empty before Previous, Next or any redraw: with zero entries the
    /// modulo in Previous and Next divides by zero.
    /// </summary>
    public string[] values;

    private void Awake()
    {
        uiItems = new UIBehaviour[]
        {
            menuItemButton,
            negativeButton,
            positiveButton,
        };
    }

    public void SetLabel(string label)
    {
        this.label.SetTranslatedText(label);
    }

    public void SetValues(string[] values)
    {
        this.values = values;
    }

    public void SetSelectionIndex(int selectionIndex)
    {
        this.selectionIndex = selectionIndex;
    }

    private void OnEnable()
    {
        negativeButton.OnPointerClickAsRelay().AddListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().AddListener(positiveButton_OnPointerClick);
        menuItemButton.OnPointerClickAsRelay().AddListener(menuItemButton_OnPointerClick);

        foreach (var item in uiItems)
        {
            item.OnPointerEnterAsRelay().AddListener(OnPointerEnter);
            item.OnPointerExitAsRelay().AddListener(OnPointerExit);
            item.OnPointerDownAsRelay().AddListener(OnPointerDown);
            item.OnPointerUpAsRelay().AddListener(OnPointerUp);
        }

        // The hitbox only forwards enter; exits, presses and releases on it are not listened to.
        mouseOverHitbox.OnPointerEnterAsRelay().AddListener(OnPointerEnter);
    }

    private void OnDisable()
    {
        negativeButton.OnPointerClickAsRelay().RemoveListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().RemoveListener(positiveButton_OnPointerClick);
        menuItemButton.OnPointerClickAsRelay().RemoveListener(menuItemButton_OnPointerClick);

        foreach (var item in uiItems)
        {
            item.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
            item.OnPointerExitAsRelay().RemoveListener(OnPointerExit);
            item.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
            item.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
        }

        mouseOverHitbox.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
    }

    private void negativeButton_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
            Previous();
    }

    private void positiveButton_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
            Next();
    }

    private void menuItemButton_OnPointerClick(PointerEventData eventData)
    {
        // Clicking the value text advances, the same as the plus button.
        if (eventData.button == PointerEventData.InputButton.Left)
            Next();
    }

    private void OnPointerEnter(PointerEventData pointerEventData)
    {
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }

    private void OnPointerExit(PointerEventData pointerEventData)
    {
    }

    private void OnPointerDown(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateViewWithColor(selectedTextColor);
            // Unscaled-time tween, so the press feedback still animates while Time.timeScale is 0.
            menuItemText.DOScale(0.9f, 0.15f).SetUpdate(true);
        }
    }

    private void OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateView();
            // Restores the color from isSelected and scales the text back to full size.
            menuItemText.DOScale(1, 0.15f).SetUpdate(true);
        }
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        // Starts true and is cleared only in the default branch, so Left, Right and Submit count
        // as consumed.
        var result = true;

        switch (action)
        {
            case UIInputActions.Left:
                Previous();
                break;

            case UIInputActions.Right:
                Next();
                break;

            // Submit advances like Right; this row has no separate submit event.
            case UIInputActions.Submit:
                Next();
                break;

            default:
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Odin draws an inspector button that calls this method, firing the same event, redraw and
    /// sound as player input.
    /// </summary>
    [ButtonAttribute]
    private void Previous()
    {
        // Adding values.Length before subtracting keeps the dividend non-negative, since C# %
        // keeps the sign of the left operand: with 3 values, index 0 becomes (0 + 3 - 1) % 3 = 2.
        selectionIndex = (selectionIndex + values.Length - 1) % values.Length;
        // Listeners receive the new index before the row is redrawn and the sound plays.
        OnMenuItemToggle.Dispatch(selectionIndex);
        UpdateView();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    [ButtonAttribute]
    private void Next()
    {
        // Wraps past the end: with 3 values, index 2 becomes (2 + 1) % 3 = 0.
        selectionIndex = (selectionIndex + 1) % values.Length;
        OnMenuItemToggle.Dispatch(selectionIndex);
        UpdateView();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    public override void UpdateView()
    {
        Color color = isSelected ? selectedTextColor : normalTextColor;
        UpdateViewWithColor(color);
    }

    private void UpdateViewWithColor(Color color)
    {
        label.color = color;
        // Every redraw, including the pointer-down tint, reads values[selectionIndex], so the
        // array must be set before any of them.
        menuItemText.text = values[selectionIndex];
        // Right-to-left layout applies when the current language is right-to-left, unless
        // IgnoreRTL is set.
        menuItemText.isRightToLeftText = LocalizationHelper.IsRightToLeft && !IgnoreRTL;
        menuItemText.color = color;
        negativeButtonImage.color = color;
        positiveButtonImage.color = color;
    }

    protected override void OnSelect()
    {
        // The animated buttons update only while this row is selected; OnDeselect switches them
        // off again.
        foreach (var animatedButton in animatedButtons)
            animatedButton.enableButtonUpdate = true;
    }

    protected override void OnDeselect()
    {
        foreach (var animatedButton in animatedButtons)
            animatedButton.enableButtonUpdate = false;
    }
}
