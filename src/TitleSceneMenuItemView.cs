/*
 * One title-menu entry. It shows selection with a fading cursor, a text scale and an arrow
 * animation, greys itself out when its state is Disabled, and dispatches OnMenuItemSubmit on a
 * left click or Submit input. The arrow plays again on selection only while the item is activated.
 * A pointer press and release give a pressed scale before the view is restored.
 */
using DG.Tweening;
using I2.Loc;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneMenuItemView : InventoryMenuItem {
    [SerializeField]
    Button button;
    [SerializeField]
    Image cursor;
    [SerializeField]
    TextMeshProUGUI textMesh;
    [SerializeField]
    StaticAnimation arrowAnimation;

    ButtonState state;
    bool isActivated;
    public Relay OnMenuItemSubmit = new Relay ();

    /// <summary>
    /// isActivated decides whether a later selection restarts the arrow in OnSelect.
    /// </summary>
    public void Activate () {
        isActivated = true;
        arrowAnimation.StartAnimation ();
    }

    public void Deactivate () {
        isActivated = false;
        arrowAnimation.EndAnimation ();
    }

    void OnEnable () {
        button.OnPointerEnterAsRelay ().AddListener (button_OnPointerEnter);
        button.OnPointerExitAsRelay ().AddListener (button_OnPointerExit);
        button.OnPointerDownAsRelay ().AddListener (button_OnPointerDown);
        button.OnPointerUpAsRelay ().AddListener (button_OnPointerUp);
        button.OnPointerClickAsRelay ().AddListener (button_OnPointerClick);
    }

    void OnDisable () {
        button.OnPointerEnterAsRelay ().RemoveListener (button_OnPointerEnter);
        button.OnPointerExitAsRelay ().RemoveListener (button_OnPointerExit);
        button.OnPointerDownAsRelay ().RemoveListener (button_OnPointerDown);
        button.OnPointerUpAsRelay ().RemoveListener (button_OnPointerUp);
        button.OnPointerClickAsRelay ().RemoveListener (button_OnPointerClick);
    }

    /// <summary>
    /// Setting the state redraws at once, so a Disabled colour applies without waiting for the next
    /// view update.
    /// </summary>
    public void SetState (ButtonState state) {
        this.state = state;
        UpdateView ();
    }

    #region InventoryMenuItem

    protected override void OnSelect () {
        cursor.DOKill ();
        cursor.DOFade (1.0F, 0.1F);
        if (isActivated) {
            arrowAnimation.StartAnimation ();
        }
        // Selected text grows to 1.15 and returns to 1.0 on deselect, over 0.15 seconds.
        textMesh.DOScale (1.15F, 0.15F);
    }

    protected override void OnDeselect () {
        cursor.DOKill ();
        cursor.DOFade (0.0F, 0.1F);
        arrowAnimation.EndAnimation ();
        textMesh.DOScale (1.0F, 0.15F);
    }

    public override bool HandleInput( int playerId, UIInputActions action ) {
        switch( action ) {
        case UIInputActions.Submit:
            this.Submit();
            return true;
        }

        return false;
    }

    public override void UpdateView () {
        // Selection picks the colour first, then Disabled overrides both text and cursor colour.
        // The cursor's visibility still follows selection, so a selected disabled item shows a
        // disabled-coloured cursor.
        var color = ( ( this.isSelected ) ? SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor : SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor );
        this.textMesh.color = color;
        this.cursor.enabled = ( ( this.isSelected ) );
        this.cursor.color = color;

        switch( this.state ) {
        case ButtonState.Disabled:
            this.textMesh.color = this.cursor.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.disabledColor;
            break;
        }
    }

    #endregion

    #region Pointer

    void button_OnPointerEnter ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        OnPointerEnterRelay.Dispatch( pointerEventData );
    }

    void button_OnPointerExit ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
    }

    /// <summary>
    /// Only the left button reacts. Pressing shrinks the text to 0.9 and colours it selected, or
    /// disabled for a Disabled item; release redraws through UpdateView and scales back to 1.0.
    /// </summary>
    void button_OnPointerDown ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        if ( pointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left ) {
            if ( this.state == ButtonState.Disabled ) {
                textMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.disabledColor;
            } else {
                textMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor;
            }

            textMesh.DOScale (0.9F, 0.15F);
        }
    }

    void button_OnPointerUp ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        if ( pointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left ) {
            UpdateView ();

            textMesh.DOScale (1.0F, 0.15F);
        }
    }

    /// <summary>
    /// Submit fires whatever the state, so a Disabled item still reaches its owner's handler, which
    /// for co-op shows the controller warning.
    /// </summary>
    void button_OnPointerClick ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        if ( pointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left ) {
            Submit();
        }
    }

    #endregion

    void Submit () {
        OnMenuItemSubmit.Dispatch ();
    }
}
