/*
 * One row of a button-binding list. SetAction stores an action name, id and assign action, and
 * derives from the name whether the row is a separator or the defaults button. It then fills in
 * the localized label, the language's font and the button hint. Pointer presses and Submit input
 * both lead to Submit, which dispatches OnMenuItemSubmit with this row unless the row is a
 * separator. The three update methods fade the label to the selected or normal colour and switch
 * the hint between its listening, prohibited-key and bindings displays.
 */
using I2.Loc;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Rewired;

public class ButtonBindingsListItem : InventoryMenuItem {
    [SerializeField]
    ButtonHint buttonHint;
    [SerializeField]
    Button button;
    [SerializeField]
    TextMeshProUGUI tmp;
    [SerializeField]
    float transitionDuration;
    public GameObject pawsObject;

    string action;
    int id;
    ButtonBindingsViewController.AssignAction assignAction;
    bool isSeparator;
    bool isDefaultsButton;

    public Relay<ButtonBindingsListItem> OnMenuItemSubmit = new Relay<ButtonBindingsListItem> ();

    void OnEnable () {
        // Listeners are added on enable and removed on disable, so a disabled row ignores pointer
        // events; a left-button press, not a full click, submits.
        button.OnPointerDownAsRelay ().AddListener (button_OnPointerClick);
        button.OnPointerEnterAsRelay ().AddListener (button_OnPointerEnter);
        button.OnPointerExitAsRelay ().AddListener (button_OnPointerExit);
    }

    void OnDisable () {
        button.OnPointerDownAsRelay ().RemoveListener (button_OnPointerClick);
        button.OnPointerEnterAsRelay ().RemoveListener (button_OnPointerEnter);
        button.OnPointerExitAsRelay ().RemoveListener (button_OnPointerExit);
    }

    void button_OnPointerEnter ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        OnPointerEnterRelay.Dispatch( pointerEventData );
    }

    void button_OnPointerExit ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
    }

    void button_OnPointerClick ( UnityEngine.EventSystems.PointerEventData pointerEventData ) {
        if ( pointerEventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left ) {
            Submit();
        }
    }

    public string GetAction () {
        return action;
    }

    public int GetId () {
        return id;
    }

    public ButtonBindingsViewController.AssignAction GetAssignAction () {
        return assignAction;
    }

    public void SetAction (string action, int id, ButtonBindingsViewController.AssignAction assignAction) {
        this.action = action;
        this.id = id;
        this.assignAction = assignAction;

        // Action must be non-empty because its first character is read; a name starting with an
        // underscore marks a separator row, which hides the paws object and hint and refuses
        // Submit.
        if (action[0] == '_') {
            isSeparator = true;
        }
        if (action == "DEFAULTS") {
            isDefaultsButton = true;
        }

        pawsObject.SetActive( !isSeparator );

        var termStr = string.Format ("Script/ACTIONNAME_{0}", action);
        tmp.text = LocalizationHelper.TranslateLTR (termStr);

        // 言語設定からフォントファイル名を取得する
        var lang = I2.Loc.LocalizationManager.GetLanguageCode (I2.Loc.LocalizationManager.CurrentLanguage);
        // The font takes two lookups: the language code builds a term such as Asset/CHELA_<code>,
        // and that term's translation is the path of the font asset to load.
        var fontTerm = string.Format ("Asset/CHELA_{0}", lang);
        var fontPath = I2.Loc.LocalizationManager.GetTermTranslation (fontTerm);
        tmp.font = I2.Loc.LocalizationManager.GetTranslatedObject<TMP_FontAsset> (fontPath);

        // Separators and the defaults button get centred text and no button hint.
        if (isSeparator || isDefaultsButton) {
            tmp.alignment = TextAlignmentOptions.Center;
        }

        buttonHint.SetValues (0, id);
        buttonHint.gameObject.SetActive (!isSeparator && !isDefaultsButton);
    }

    public void UpdateViewListening () {
        var color = isSelected ? selectedTextColor : normalTextColor;
        tmp.DOKill ();
        tmp.DOColor (color, transitionDuration).SetUpdate (true);
        buttonHint.UpdateViewListening ();
    }

    public void UpdateViewProhibitedKey (System.Action onCompleteCallback) {
        var color = isSelected ? selectedTextColor : normalTextColor;
        tmp.DOKill ();
        tmp.DOColor (color, transitionDuration).SetUpdate (true);
        buttonHint.UpdateViewProhibitedKey (() => {
            onCompleteCallback ();
            onCompleteCallback = null;
        });
    }

    public override void UpdateView () {
        var color = isSelected ? selectedTextColor : normalTextColor;
        tmp.DOKill ();
        tmp.DOColor (color, transitionDuration).SetUpdate (true);
        // The hint is told whether the assign action covers only the positive axis range.
        buttonHint.UpdateViewBindings (-1, assignAction.actionRange == AxisRange.Positive);
    }

    public override bool HandleInput (int playerId, UIInputActions action) {
        switch (action) {
            case UIInputActions.Submit:
                Submit ();
                return true;
        }

        return false;
    }

    void Submit () {
        if ( isSeparator ) {
            return;
        }
        OnMenuItemSubmit.Dispatch (this);
    }
}
