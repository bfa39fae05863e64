/*
 * Presents one save conflict as two panels, cloud and local, and lets the player pick one with
 * left and right input, pointer hover or submit. selectionIndex decides which panel is highlighted
 * and which one gets input first. Submitting a panel opens a confirmation panel, and while its
 * canvas is enabled all UI input goes to it. Only a yes answer dispatches OnSaveFileChosen with
 * the submitted save; no returns to the choice. SetData must be called before showing so both
 * panels hold their saves.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Localization;
using Gardaro.NativePlugins;
using Rewired;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class ReconciliationPrompt : BaseViewController, IUIInputListener
{
    /// <summary>
    /// Dispatched with the submitted save only after the player confirms with yes;
    /// CloudServiceManager listens and writes that save to local and cloud.
    /// </summary>
    public Relay<SavedGame> OnSaveFileChosen = new Relay<SavedGame>();
    [SerializeField]
    TextMeshProUGUI gameCenterIDLabel;
    [SerializeField]
    TextMeshProUGUI gameCenterID;
    [SerializeField]
    TextMeshProUGUI cloudSaveWarning;
    [SerializeField]
    SaveFileInfoPanel cloudFileInfo;
    [SerializeField]
    SaveFileInfoPanel localFileInfo;
    [SerializeField]
    ConfirmationPanelViewController confirmationPanel;

    /// <summary>
    /// 0 selects the cloud panel and 1 the local panel, matching the order in items; -1 means
    /// nothing is selected under touch input.
    /// </summary>
    int selectionIndex;
    SavedGame cloudSavedGame;
    SavedGame localSavedGame;

    /// <summary>
    /// Two null placeholders, filled in OnEnable so that IndexOf on a panel gives its selection
    /// index.
    /// </summary>
    List<SaveFileInfoPanel> items = new List<SaveFileInfoPanel>(2)
    {
        null, null
    };

    /// <summary>
    /// Pointer hover selects the hovered panel, plays the selection sound and refreshes both
    /// panels; submit goes through saveFileInfoPanel_OnSubmit.
    /// </summary>
    private void OnEnable()
    {
        this.items[0] = cloudFileInfo;
        this.items[1] = localFileInfo;

        foreach (var item in this.items)
        {
            item.OnMenuItemSubmit.AddListener(saveFileInfoPanel_OnSubmit, false);
            item.OnPointerEnterRelay.AddListener((pointerEventData) =>
            {
                // The foreach variable is fresh on each pass, so each lambda finds its own panel's
                // index.
                this.selectionIndex = this.items.IndexOf(item);
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
                this.UpdateView();
            }, false);
            item.overrideTextColors = true;
            item.SetOverrideColors(InventoryConfig.Instance.titleScene.enabledColor,
                               InventoryConfig.Instance.titleScene.selectedColor);
        }
    }

    /// <summary>
    /// Removes every listener from both panels, so enabling the prompt again doesn't double the
    /// subscriptions.
    /// </summary>
    private void OnDisable()
    {
        foreach (var item in this.items)
        {
            item.OnMenuItemSubmit.RemoveAll(true, true);
            item.OnPointerEnterRelay.RemoveAll(true, true);
        }
    }

    /// <summary>
    /// Stores both saves and hands them to their panels; this must happen before Show so the
    /// UpdateView in OnShow displays them.
    /// </summary>
    public void SetData(SavedGame cloud, SavedGame local)
    {
        this.cloudSavedGame = cloud;
        this.localSavedGame = local;
        this.cloudFileInfo.SetData(cloudSavedGame);
        this.localFileInfo.SetData(localSavedGame);
    }

    /// <summary>
    /// Selection starts on the cloud panel (0); UpdateView turns it into -1 under touch input.
    /// </summary>
    protected override void OnShow()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        this.selectionIndex = 0;
        UpdateView();

        InitializeConfirmationPanel();

        cloudFileInfo.Show();
        localFileInfo.Show();

        gameCenterIDLabel.Translate("Script/CLOUD_GAMECENTER_LABEL");
        cloudSaveWarning.Translate("Script/CLOUD_WARNING"); 
    }

    /// <summary>
    /// Unregistering stops OnUIInput from being called while the prompt is hidden.
    /// </summary>
    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
        cloudFileInfo.Hide();
        localFileInfo.Hide();
    }

    /// <summary>
    /// Input is routed in order: the open confirmation panel takes everything, then the selected
    /// panel may consume the action, and only unconsumed Left or Right moves the selection.
    /// Example: Right while index 0 is selected and the cloud panel does not consume it sets the
    /// index to 1.
    /// </summary>
    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        if (this.confirmationPanel.baseCanvas.enabled)
        {
            this.confirmationPanel.ProcessInput(playerID, action);
            return;
        }

        var filtered = false;
        // Under touch the index is -1, so no panel handles the action and it falls through to Left
        // or Right.
        if (this.selectionIndex != -1)
        {
            filtered = this.items[this.selectionIndex].HandleInput(playerID, action);
        }

        if (filtered)
            return;

        switch (action)
        {
            case UIInputActions.Left:
                this.selectionIndex = 0;
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
                this.UpdateView();
                break;
            case UIInputActions.Right:
                this.selectionIndex = 1;
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
                this.UpdateView();
                break;
        }

    }

    /// <summary>
    /// Re-applies the selection rule, the player ID label and both panels' highlight. Example:
    /// index 5 on a gamepad clamps to 1, selecting the local panel; under touch it becomes -1, so
    /// neither panel is selected.
    /// </summary>
    void UpdateView()
    {
        // Touch (pointer) input clears the selection to -1; other input keeps it within 0 to 1.
        this.selectionIndex = Contexts.sharedInstance.input.inputSystemType.value ==  InputSystemType.Touch ? -1 : Mathf.Clamp(value: this.selectionIndex, min: 0, max: 1);

        var loggedIn = Social.localUser.authenticated;
        // Signed out, the translated unknown text follows the current language's right-to-left
        // setting; a signed-in user name is always laid out left to right.
        this.gameCenterID.text = loggedIn ? Social.localUser.userName : LocalizationHelper.Translate("Script/UNKNOWN");
        this.gameCenterID.isRightToLeftText = loggedIn ? false : LocalizationHelper.IsRightToLeft;

        this.cloudFileInfo.SetSelected(selectionIndex == 0);
        this.localFileInfo.SetSelected(selectionIndex == 1);

        this.cloudFileInfo.UpdateView();
        this.localFileInfo.UpdateView();

        gameCenterIDLabel.Translate("Script/CLOUD_GAMECENTER_LABEL");
        cloudSaveWarning.Translate("Script/CLOUD_WARNING");
    }

    /// <summary>
    /// Leaves the group fully visible and interactable; whether the confirmation panel takes input
    /// is decided by its canvas being enabled, not by this group.
    /// </summary>
    void InitializeConfirmationPanel()
    {
        this.confirmationPanel.Initialize();
        confirmationPanel.baseCanvasGroup.alpha = 1.0f;
        confirmationPanel.baseCanvasGroup.interactable = true;
    }

    /// <summary>
    /// The fade runs from 0 to 1 over 0.25 seconds and enables the canvas when it starts, so
    /// OnUIInput begins routing to the confirmation panel. On yes the choice is dispatched; on no
    /// the cursor is shown again so the player can choose another panel.
    /// </summary>
    void ShowConfirmationPanel(SavedGame savedGame)
    {
        this.confirmationPanel.SetData(LocalizationHelper.Translate("Script/SAVEDGAME_OVERWRITE_CONFIRMATION"), -1);
        this.confirmationPanel.AddConfirmationCallback((yes) =>
        {
            HideConfirmationPanel();
            Contexts.sharedInstance.input.HideCursor();
            if (yes)
            {
                this.OnSaveFileChosen.Dispatch(savedGame);
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.reconciliationPromptSettings.positiveButtonSFX);
            }
            else
            {
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.reconciliationPromptSettings.buttonSFX);
                Contexts.sharedInstance.input.ShowCursor();
            }
        }, true);
        confirmationPanel.baseCanvasGroup.alpha = 0.0f;
        confirmationPanel.baseCanvasGroup.DOFade(1.0f, 0.25f).OnStart(() =>
        {
            confirmationPanel.baseCanvas.enabled = true;
        });
        this.confirmationPanel.Show();
    }

    /// <summary>
    /// The canvas is disabled only when the 0.25-second fade completes, so input keeps going to the
    /// confirmation panel until then.
    /// </summary>
    void HideConfirmationPanel()
    {
        confirmationPanel.baseCanvasGroup.DOFade(0.0f, 0.25f).OnComplete(() =>
        {
            confirmationPanel.baseCanvas.enabled = false;
        });
    }

    /// <summary>
    /// Selects the submitted panel before asking, so the highlight matches the save being
    /// confirmed.
    /// </summary>
    private void saveFileInfoPanel_OnSubmit(SaveFileInfoPanel obj, SavedGame savedGame)
    {
        this.selectionIndex = this.items.IndexOf(obj);
        UpdateView();
        ShowConfirmationPanel(savedGame);
    }
}
