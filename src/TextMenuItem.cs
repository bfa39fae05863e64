/*
 * Menu row showing a translated text label that raises OnMenuItemSubmit on the Submit UI action or
 * a left-click on its button. Pointer enter and exit on the button or on a separate text hitbox
 * are forwarded to the base class relays. A left press tints the text with the selected color and
 * shrinks it to 0.9 scale over 0.15 seconds; release restores the selection color and full scale.
 * OnEnable attaches every listener and OnDisable removes the same set.
 */
using DG.Tweening;
using Gardaro.Localization;
using Rewired;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TextMenuItem : InventoryMenuItem
{
    public Relay OnMenuItemSubmit = new Relay();

    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private Button menuItemButton;
    [SerializeField] private TextMeshProUGUI menuItemText;

    [SerializeField] private TextMeshProUGUI mouseOverHitbox;

    [SerializeField] private AnimatedButton[] animatedButtons;

    public void SetText(string text)
    {
        menuItemText.SetTranslatedText(text);
    }

    private void OnEnable()
    {
        menuItemButton.OnPointerEnterAsRelay().AddListener(TextMenuItem_OnPointerEnter);
        menuItemButton.OnPointerExitAsRelay().AddListener(TextMenuItem_OnPointerExit);
        menuItemButton.OnPointerDownAsRelay().AddListener(TextMenuItem_OnPointerDown);
        menuItemButton.OnPointerUpAsRelay().AddListener(TextMenuItem_OnPointerUp);
        menuItemButton.OnPointerClickAsRelay().AddListener(TextMenuItem_OnPointerClick);
        // The hitbox forwards both enter and exit, so hovering the text alone behaves like
        // hovering the button.
        mouseOverHitbox.OnPointerEnterAsRelay().AddListener(TextMenuItem_OnPointerEnter);
        mouseOverHitbox.OnPointerExitAsRelay().AddListener(TextMenuItem_OnPointerExit);
    }

    private void OnDisable()
    {
        menuItemButton.OnPointerEnterAsRelay().RemoveListener(TextMenuItem_OnPointerEnter);
        menuItemButton.OnPointerExitAsRelay().RemoveListener(TextMenuItem_OnPointerExit);
        menuItemButton.OnPointerDownAsRelay().RemoveListener(TextMenuItem_OnPointerDown);
        menuItemButton.OnPointerUpAsRelay().RemoveListener(TextMenuItem_OnPointerUp);
        menuItemButton.OnPointerClickAsRelay().RemoveListener(TextMenuItem_OnPointerClick);
        mouseOverHitbox.OnPointerEnterAsRelay().RemoveListener(TextMenuItem_OnPointerEnter);
        mouseOverHitbox.OnPointerExitAsRelay().RemoveListener(TextMenuItem_OnPointerExit);
    }

    private void TextMenuItem_OnPointerClick(PointerEventData eventData)
    {
        // Only the left mouse button submits; other buttons are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
            Submit();
    }

    private void TextMenuItem_OnPointerDown(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateViewWithColor(selectedTextColor);
            // Unscaled-time tween, so the press feedback still animates while Time.timeScale is 0;
            // the pointer-up tween scales it back to 1.
            menuItemText.DOScale(0.9f, 0.15f).SetUpdate(true);
        }
    }

    private void TextMenuItem_OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // Restores the color from isSelected rather than the normal color, so a selected row
            // stays highlighted after release.
            UpdateView();
            menuItemText.DOScale(1, 0.15f).SetUpdate(true);
        }
    }

    private void TextMenuItem_OnPointerEnter(PointerEventData pointerEventData)
    {
        OnPointerEnterRelay.Dispatch(pointerEventData);
    }

    private void TextMenuItem_OnPointerExit(PointerEventData pointerEventData)
    {
        OnPointerExitRelay.Dispatch(pointerEventData);
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        // Starts true and is cleared for every action except Submit, so the caller learns which
        // inputs this row consumed.
        var result = true;

        switch (action)
        {
            case UIInputActions.Submit:
                Submit();
                break;
            default:
                result = false;
                break;
        }

        return result;
    }

    public override void UpdateView()
    {
        Color color = isSelected ? selectedTextColor : normalTextColor;
        UpdateViewWithColor(color);
    }

    private void UpdateViewWithColor(Color color)
    {
        // Only the text is recolored; this row has no other tinted images.
        menuItemText.color = color;
    }

    private void Submit()
    {
        // Both click and Submit input end here, so listeners cannot tell which one triggered it.
        OnMenuItemSubmit.Dispatch();
    }

    protected override void OnSelect()
    {
        foreach (var animatedButton in animatedButtons)
            animatedButton.enableButtonUpdate = true;
    }

    protected override void OnDeselect()
    {
        foreach (var animatedButton in animatedButtons)
            animatedButton.enableButtonUpdate = false;
    }
}
