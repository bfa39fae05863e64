/*
 * Yes/no confirmation panel with two layouts: a plain message, or a quest title with a five-skull
 * difficulty row based on the player's level. Initialize and Teardown hook and unhook the button
 * click handlers. Callers fill data, add a bool callback and call Show. A left click or
 * Submit/Cancel input sets the result, hides the panel, then dispatches the result to all added
 * callbacks and clears them, so each confirmation needs fresh callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Sigtrap.Relays;
using Gardaro.Localization;
using CatQuest.Data;
using Entitas;

public class ConfirmationPanelViewController : BasePanelViewController {
    [SerializeField]
    VerticalLayoutGroup layout;
    [SerializeField]
    TextMeshProUGUI message;
    [SerializeField]
    Button yesButton;
    [SerializeField]
    Button noButton;

    [SerializeField]
    SoundData yesSFX;
    [SerializeField]
    SoundData noSFX;

    [SerializeField]
    TextMeshProUGUI questTitle;
    [SerializeField]
    TextMeshProUGUI questLevel;
    [SerializeField]
    Image line;
    [SerializeField]
    GameObject difficultyGroup;
    [SerializeField]
    TextMeshProUGUI difficultyText;
    [SerializeField]
    Image[] difficultyImages;    
    [SerializeField]
    Sprite difficultyOffImage;
    [SerializeField]
    Sprite whiteSkull;
    [SerializeField]
    Sprite redSkull;


    bool result;
    /// <summary>
    /// -1 lets any player answer. Otherwise, in two-player mode, only this player's input is
    /// accepted.
    /// </summary>
    int listeningPlayerID;
    /// <summary>
    /// Set by the most recent AddConfirmationCallback, so the last caller decides whether yes/no
    /// sounds play.
    /// </summary>
    bool muteButtonSounds;

    Relay<bool> confirmationCallback = new Relay<bool>();
    ButtonHint[] buttonHints;

    private void Awake() {
        // Hints are collected once, inactive ones included, so hints enabled later are still
        // refreshed on Show.
        buttonHints = GetComponentsInChildren<ButtonHint>(includeInactive: true);
    }

    public void Initialize() {
        // Starts hidden and non-interactive. Show only enables the canvas and leaves the group's
        // alpha and interactable as they are.
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0f;
        baseCanvasGroup.interactable = false;

        yesButton.OnPointerClickAsRelay().AddListener(yesButton_OnPointerClick);
        noButton.OnPointerClickAsRelay().AddListener(noButton_OnPointerClick);
    }

    public void Teardown() {
        yesButton.OnPointerClickAsRelay().RemoveListener(yesButton_OnPointerClick);
        noButton.OnPointerClickAsRelay().RemoveListener(noButton_OnPointerClick);
    }

    public void SetData(string message, int listeningPlayerID = -1) {
        this.listeningPlayerID = listeningPlayerID;

        this.message.SetTranslatedText(message);
        this.message.gameObject.SetActive(true);

        questTitle.gameObject.SetActive(false);
        questLevel.gameObject.SetActive(false);
        difficultyGroup.SetActive(false);
        // The plain layout uses bottom padding 50 and no divider line. SetDataForQuest switches to
        // 70 and turns the line on.
        layout.padding.bottom = 50;

        line.enabled = false;
    }

    public void SetDataForQuest(string message, string questTitle, int questLevel) {
        // Quest confirmations accept input from either player.
        this.listeningPlayerID = -1;

        this.message.SetTranslatedText(message);
        // The message is set but hidden, so only the quest title and difficulty row show.
        this.message.gameObject.SetActive(false);

        this.questTitle.gameObject.SetActive(true);
        this.questTitle.SetTranslatedText(questTitle);

        difficultyText.Translate("Script/DIFFICULTY");

        difficultyGroup.SetActive(true);

        int playerLevel = Contexts.sharedInstance.gameState.level.value;
        int difficultyTier = GetQuestDifficulty(playerLevel, questLevel);
        // Lights the first difficultyTier of five images and turns the rest off. Tier 3 fills
        // images 0–2 with the white skull, while tier 4 or 5 uses the red skull for every lit
        // image.
        for (int i = 0; i < 5; i++) {
            if (i < difficultyTier)  {
                difficultyImages[i].sprite = GetQuestDifficultySprite(difficultyTier);
            } else {
                difficultyImages[i].sprite = difficultyOffImage;
            }
        }

        layout.padding.bottom = 70;

        line.enabled = true;
    }


    private void yesButton_OnPointerClick(PointerEventData pointerEventData) {
        // Only left clicks count, and other mouse buttons are ignored.
        if (pointerEventData.button == PointerEventData.InputButton.Left) {
            Submit();
        }
    }

    private void noButton_OnPointerClick(PointerEventData pointerEventData) {
        if (pointerEventData.button == PointerEventData.InputButton.Left) {
            Cancel();
        }
    }

    void Dispatch() {
        confirmationCallback.Dispatch(result);
        // Listeners are cleared after each dispatch, so each added callback fires once.
        confirmationCallback.RemoveAll();
    }

    public override void Show() {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);

        baseCanvas.enabled = true;

        Contexts.sharedInstance.input.ShowCursor();

        buttonHints_UpdateView();
    }

    public override void Hide() {
        base.Hide();

        Contexts.sharedInstance.input.HideCursor();
    }

    public override void ProcessInput(int playerID, UIInputActions action) {
        // In single-player mode, or when no listening player is set, any player's input is
        // processed.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode() && listeningPlayerID != -1 && playerID != listeningPlayerID) {
            return;
        }

        switch (action) {
            case UIInputActions.Submit:
                Submit();
                break;
            case UIInputActions.Cancel:
                Cancel();
                break;
        }
    }

    void buttonHints_UpdateView() {
        foreach (var hint in buttonHints) {
            hint.UpdateView(listeningPlayerID, true);
        }
    }

    void Submit() {
        if (!muteButtonSounds) {
            Contexts.sharedInstance.audio.CreateSFX(yesSFX);
        }

        result = true;
        // Hiding first also hides the cursor before callbacks receive the result.
        Hide();
        Dispatch();
    }
    void Cancel() {
        if (!muteButtonSounds) {
            Contexts.sharedInstance.audio.CreateSFX(noSFX);
        }

        result = false;
        Hide();
        Dispatch();
    }

    public void AddConfirmationCallback(System.Action<bool> callback, bool muteButtonSounds = false) {
        if (callback == null)
            return;
       
        this.muteButtonSounds = muteButtonSounds;
        confirmationCallback.AddListener(callback, false);
    }

    int GetQuestDifficulty(int playerLevel, int questLevel) {
        GameConfigData.QuestSettings.Difficulty diff = Contexts.sharedInstance.config.gameConfig.value.questSettings.difficulty;
        // Compares how far the quest level is above the player level against configured
        // thresholds, checked from tier5 down, and anything below tier1 still gives 1. With
        // thresholds 0, 2, 4, 6, 8, a quest 5 levels above fails 8 and 6, passes 4, and returns 3.
        int diffPlayer = questLevel - playerLevel;

        if (diffPlayer >= diff.tier5) {
            return 5;
        } else if (diffPlayer >= diff.tier4) {
            return 4;
        } else if (diffPlayer >= diff.tier3) {
            return 3;
        } else if (diffPlayer >= diff.tier2) {
            return 2;
        } else if (diffPlayer >= diff.tier1) {
            return 1;
        } else {
            return 1;
        }
    }

    Sprite GetQuestDifficultySprite(int difficultyTier) {
        // Tiers 4 and 5 show the red skull and lower tiers the white one.
        if (difficultyTier >= 4) {
            return redSkull;
        } else {
            return whiteSkull;
        }
    }
}
