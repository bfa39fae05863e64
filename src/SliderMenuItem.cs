/*
 * Menu row wrapping a Slider with minus and plus buttons, forwarding each slider value change as
 * OnValueChanged. Left and Right input and the two buttons step the normalized value by 0.1.
 * Pointer events on the slider, the buttons and a text hitbox forward enters to the base class
 * relay and tint the row while the left button is held. OnEnable attaches the listeners and
 * OnDisable removes the same ones, iterating the uiItems array that Awake builds. Selection
 * switches the animated buttons' updating on and off.
 */
using DG.Tweening;
using Gardaro.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SliderMenuItem : InventoryMenuItem
{
    public Relay<float> OnValueChanged = new Relay<float>();

    [SerializeField] private TextMeshProUGUI label;
    [SerializeField] private Slider slider;
    [SerializeField] private Button negativeButton;
    [SerializeField] private Button positiveButton;

    [SerializeField] private Image fillBarBackground;
    [SerializeField] private Image fillBar;
    [SerializeField] private Image handle;

    [SerializeField] private Image negativeButtonImage;
    [SerializeField] private Image positiveButtonImage;

    [SerializeField] private AnimatedButton[] animatedButtons;

    /// <summary>
    /// Filled in Awake; OnEnable and OnDisable iterate it, which works because Unity runs Awake
    /// before the first OnEnable.
    /// </summary>
    private UIBehaviour[] uiItems;

    [SerializeField] private TextMeshProUGUI mouseOverHitbox;

    private void Awake()
    {
        uiItems = new UIBehaviour[]
        {
            slider,
            negativeButton,
            positiveButton
        };
    }

    private void OnEnable()
    {
        // Fires for drags, button steps and SetNormalizedValue alike, whenever the slider's value
        // actually changes.
        slider.onValueChanged.AddListener(slider_OnValueChanged);
        negativeButton.OnPointerClickAsRelay().AddListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().AddListener(positiveButton_OnPointerClick);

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
        slider.onValueChanged.RemoveListener(slider_OnValueChanged);
        negativeButton.OnPointerClickAsRelay().RemoveListener(negativeButton_OnPointerClick);
        positiveButton.OnPointerClickAsRelay().RemoveListener(positiveButton_OnPointerClick);

        foreach (var item in uiItems)
        {
            item.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
            item.OnPointerExitAsRelay().RemoveListener(OnPointerExit);
            item.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
            item.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
        }

        mouseOverHitbox.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
    }

    private void slider_OnValueChanged(float value)
    {
        OnValueChanged.Dispatch(value);
    }

    private void negativeButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Clicks reuse the keyboard path with player 0, so they step exactly like Left and Right
        // input; no mouse button check is made here.
        HandleInput(0, UIInputActions.Left);
    }

    private void positiveButton_OnPointerClick(PointerEventData pointerEventData)
    {
        HandleInput(0, UIInputActions.Right);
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
        // Holding the left button tints the whole row with the selected color; OnPointerUp then
        // restores the color that matches the selection state.
        if (pointerEventData.button == PointerEventData.InputButton.Left)
            UpdateViewWithColor(selectedTextColor);
    }

    private void OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
            UpdateView();
    }

    public void SetLabel(string label)
    {
        this.label.SetTranslatedText(label);
    }

    public void SetNormalizedValue(float value)
    {
        // A normalized value maps 0..1 onto the slider's min and max; Unity clamps values outside
        // 0..1, and the change raises OnValueChanged.
        slider.normalizedValue = value;
    }

    public override void UpdateView()
    {
        Color color = isSelected ? selectedTextColor : normalTextColor;
        UpdateViewWithColor(color);
    }

    private void UpdateViewWithColor(Color color)
    {
        label.color = color;
        negativeButtonImage.color= color;
        fillBar.color= color;
        positiveButtonImage.color= color;
        handle.color= color;
    }

    public override bool HandleInput(int playerId, UIInputActions inputAction)
    {
        var result = false;

        switch (inputAction)
        {
            case UIInputActions.Left:
                // Steps a tenth of the range, clamped by Unity: on a 0 to 100 slider, 50 becomes
                // 40 and 5 becomes 0. With whole numbers enabled the result is rounded.
                slider.normalizedValue -= 0.1f;
                result = true;
                break;

            case UIInputActions.Right:
                slider.normalizedValue += 0.1f;
                result = true;
                break;
        }

        // True only for Left and Right, telling the caller the input was consumed; every other
        // action returns false.
        return result;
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
