/*
 * One spell slot in the spell detail view. It shows a spell's icon or an empty-slot sprite and
 * forwards presses to the parent with itself. In selectable mode the icon pulses, the hint fades
 * in and the normal hover animation is suppressed. MaskOn tints the icon toward maskColor or back
 * to white.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class SpellDetailSlotWidget : MonoBehaviour {
    [SerializeField]
    Image icon;
    [SerializeField]
    UIButtonViewController button;
    [SerializeField]
    ButtonAnimation animation;

    public Color maskColor;
    public Sprite baseSlotImage;
    public SpellAttained spell { get; private set; }
    public int widgetIndex;
    public Image hintImage;

    public float selectableScale;
    public float defaultScale;

    /// <summary>
    /// Although declared as an event, SetPressedCallback assigns it, so only one handler is kept.
    /// </summary>
    public event Action<SpellDetailSlotWidget> parentPressedCallback;
    public bool isSelectable { get; private set; }

    void Awake() {
        button.AddButtonPressed(OnWidgetPresed);
        button.AddPointerEnterCallback(OnPointerEnter);
        button.AddPointerExitCallback(OnPointerExit);
    }

    public void SetSelectable(bool selectable) {
        isSelectable = selectable;

        if (selectable == true) {
            icon.transform.DOKill();
            // A loop count of -1 repeats the pulse until SetSelectable(false) kills it. Unscaled
            // time keeps it running while Time.timeScale is 0.
            icon.transform.DOScale(selectableScale, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine).SetUpdate(true);
            hintImage.DOFade(1f, 0.5f).SetUpdate(true);
            // Turns off the button animation's own response while selectable, and
            // OnPointerEnter/Exit also skip it then.
            animation.isResponsive = false;
        } else {
            icon.transform.DOKill();
            icon.transform.DOScale(defaultScale, 0.5f).SetEase(Ease.OutExpo).SetUpdate(true);
            hintImage.DOFade(0f, 0.5f).SetUpdate(true);
            animation.isResponsive = true;
        }
    }

    public void SetData(SpellAttained spell) {
        this.spell = spell;
        if (spell != null) {
            icon.sprite = spell.data.icon;
        }
        else {
            icon.sprite = baseSlotImage;
        }
        // Native size is applied for both the spell icon and the empty-slot sprite.
        icon.SetNativeSize();
    }


    public void SetPressedCallback(Action<SpellDetailSlotWidget> callback) {
        parentPressedCallback = callback;
    }

    public void OnWidgetPresed() {
        parentPressedCallback(this);
    }

    public void MaskOn(bool on, float duration) {
        // Killing tweens on the Image stops an earlier tint but not the scale tweens, which run on
        // the transform.
        icon.DOKill();

        if (on) {
            icon.DOColor(maskColor, duration).SetUpdate(true);
        }
        else {
            icon.DOColor(Color.white, duration).SetUpdate(true);
        }
    }

    public void Show(bool show) {
        gameObject.SetActive(show);
    }

    void OnPointerEnter() {
        if (isSelectable) {
            return;
        }
        animation.PointerEnterCallback();
    }
    void OnPointerExit() {
        if (isSelectable) {
            return;
        }
        animation.PointerExitCallback();
    }
}
