/*
 * Shows a set of saved-game slots and lets the player pick one to save into or load from,
 * depending on the mode set through SetMode. Awake collects each slot view's info panel and wires
 * submit and hover on the first three. OnShow registers this object for UI input and fills those
 * panels from SavedGameHelper's local saved games. OnHide unregisters it. Input goes to the
 * confirmation panel while its canvas is enabled, otherwise to the selected panel, and otherwise
 * to Left, Right and Cancel handling. A submit places a SavedGame into the gameState context and
 * then dispatches its path through OnSlotSubmit, while Close dispatches OnClose.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;
using Gardaro.Localization;
using I2.Loc;
using DG.Tweening;
using Sigtrap.Relays;

public class SavedGameSlotSelectViewController : BaseViewController, IUIInputListener
{
    /// <summary>
    /// Dispatched with the slot's path only after gameState already holds that SavedGame, in both
    /// modes.
    /// </summary>
    public Relay<string> OnSlotSubmit = new Relay<string>();
    public Relay OnClose = new Relay();

    public enum Mode {
        Save,
        Load
    }
    /// <summary>
    /// Defaults to Save, the first enum value, until SetMode is called, and decides which submit
    /// routine runs.
    /// </summary>
    private Mode mode;

    [SerializeField] TMPro.TextMeshProUGUI title;
    [SerializeField] List<SaveFileInfoPanel_SavedGame> savedGameSlotViews;
    [SerializeField] ConfirmationPanelViewController confirmationPanel;
    [SerializeField] BackButton backButton;

    /// <summary>
    /// Index into saveFileInfoPanels of the highlighted panel, or -1 when UpdateView finds
    /// non-console input.
    /// </summary>
    int selectionIndex;

    InputContext inputContext;

    List<SaveFileInfoPanel> saveFileInfoPanels;
    
    /// <summary>
    /// Read by slot index 0 to 2, and a null entry is treated as an empty slot.
    /// </summary>
    List<SavedGame> localSavedGames {
        get {
            return SavedGameHelper.localSavedGames;
        }
    }

    /// <summary>
    /// Indexed like the panels, so in save mode the chosen panel's index picks the path for the new
    /// SavedGame.
    /// </summary>
    string[] gameSlotPaths {
        get {
            return SavedGameHelper.savedGamePaths;
        }
    }

    void Awake()
    {
        DoAwake();
    }

	/// <summary>
	/// saveFileInfoPanels keeps the order of savedGameSlotViews, so one index names the same slot
	/// in both lists.
	/// </summary>
	void DoAwake()
	{
        inputContext = Contexts.sharedInstance.input;
        saveFileInfoPanels = new List<SaveFileInfoPanel>();
        for (int i = 0; i < savedGameSlotViews.Count; i++)
        {
            saveFileInfoPanels.Add(savedGameSlotViews[i].infoPanel);
            savedGameSlotViews[i].barText.text = string.Format(ScriptLocalization.Script.SAVEDGAME_SLOT_FORMAT, i + 1);
        }
        // Listeners go on the first three panels only, so at least three slot views must be
        // assigned.
        for (int i = 0; i < 3; i++)
        {
            SaveFileInfoPanel slot = saveFileInfoPanels[i];
            slot.OnMenuItemSubmit.AddListener(slot_OnSavedGameSlotSubmit);
            // Hovering moves the selection to this slot; each lambda captures its own slot from
            // this iteration.
            slot.OnPointerEnterRelay.AddListener((PointerEventData _pointerEventData) =>
            {
                selectionIndex = saveFileInfoPanels.IndexOf(slot);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            });
        }

        InitializeCloseButton();

        confirmationPanel.baseCanvasGroup.alpha = 0f;
        confirmationPanel.baseCanvasGroup.interactable = false;

        // OnShow and UpdateView read entries 0 to 2 of localSavedGames, so that list needs at
        // least three entries by then.
        SavedGameHelper.FetchLocalSavedGames();
    }

    protected override void OnShow()
    {
        // Pairs with RemoveUIInputListener in OnHide, so OnUIInput is called only while the view
        // is shown.
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        // Every show starts at the first slot, and UpdateView turns this into -1 unless input is
        // console.
        selectionIndex = 0;
        UpdateView();

        confirmationPanel.Initialize();
        confirmationPanel.baseCanvasGroup.alpha = 1;
        confirmationPanel.baseCanvasGroup.interactable = true;

        for (int i = 0; i < 3; i++)
        {
            SaveFileInfoPanel slot = saveFileInfoPanels[i];
            if (localSavedGames[i] != null)
                slot.SetData(localSavedGames[i]);
            else
                slot.SetEmptyData();
            slot.Show();
        }

    }

    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
        confirmationPanel.Teardown();
        for (int i = 0; i < 3; i++)
        {
            SaveFileInfoPanel slot = saveFileInfoPanels[i];
            slot.Hide();
        }
    }

    /// <summary>
    /// The savedGame argument is not used; mode alone picks the routine.
    /// </summary>
    void slot_OnSavedGameSlotSubmit(SaveFileInfoPanel slot, SavedGame savedGame)
    {
        switch (mode)
        {
            case Mode.Save:
                SubmitSaveMode(slot);
                break;
            case Mode.Load:
                SubmitLoadMode(slot);
                break;
        }
    }

    /// <summary>
    /// An occupied slot first asks to overwrite, and an empty slot is written at once. Either way a
    /// fresh SavedGame is built from the slot's path.
    /// </summary>
    void SubmitSaveMode(SaveFileInfoPanel slot)
    {
        int index = saveFileInfoPanels.IndexOf(slot);
        
        if (localSavedGames[index] != null) // Confirm overwrite
        {
            confirmationPanel.SetData(LocalizationHelper.Translate("Script/SAVEDGAME_OVERWRITE_CONFIRMATION"), -1);
            // On yes, the panel is hidden and the same steps as the empty-slot branch run. On no,
            // the button sound plays and the cursor is shown again.
            confirmationPanel.AddConfirmationCallback((yes) => {
                HideConfirmationPanel();
                Contexts.sharedInstance.input.HideCursor();
                if (yes)
                {
                    string gameSlotPath = gameSlotPaths[index];
                    SavedGame savedGame = new SavedGame(gameSlotPath);
                    Contexts.sharedInstance.gameState.ReplaceSavedGame(savedGame);
                    OnSlotSubmit.Dispatch(savedGame.path);                
                }
                else
                {
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                    Contexts.sharedInstance.input.ShowCursor();
                }
            }, true);
            ShowConfirmationPanel();
            Contexts.sharedInstance.input.ShowCursor();
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        }
        else
        {
            string gameSlotPath = gameSlotPaths[index];
            SavedGame savedGame = new SavedGame(gameSlotPath);
            Contexts.sharedInstance.gameState.ReplaceSavedGame(savedGame);
            OnSlotSubmit.Dispatch(savedGame.path);
        }
    }

    /// <summary>
    /// An empty slot plays negative feedback and leaves the view open. Otherwise the existing
    /// SavedGame object goes into gameState unchanged.
    /// </summary>
    void SubmitLoadMode(SaveFileInfoPanel slot)
    {
        int index = saveFileInfoPanels.IndexOf(slot);
        bool noSavedGame = localSavedGames[index] == null;
        if (noSavedGame)
        {
            UpdateView();
            slot.PlayNegativeSubmit();
            return;
        }
        SavedGame savedGame = localSavedGames[index];
        Contexts.sharedInstance.gameState.ReplaceSavedGame(savedGame);
        OnSlotSubmit.Dispatch(savedGame.path);
    }

    void Close()
    {
        OnClose.Dispatch();
    }

    /// <summary>
    /// Rebuilds the bar labels, the panel data and the highlight each time, so callers can change
    /// selectionIndex and then call this.
    /// </summary>
    public void UpdateView()
    {
        // A highlight exists only with console input; any other input type sets -1 so no panel is
        // marked. With 3 panels, an index of 5 clamps to 2.
        selectionIndex = inputContext.inputSystemType.value == InputSystemType.Console ? Mathf.Clamp(selectionIndex, 0, saveFileInfoPanels.Count - 1) : -1;
        for (int i = 0; i < savedGameSlotViews.Count; i++)
        {
            savedGameSlotViews[i].barText.text = string.Format(ScriptLocalization.Script.SAVEDGAME_SLOT_FORMAT, i + 1);
        }
        for (int i = 0; i < 3; i++)
        {
            SavedGame savedGame = localSavedGames[i];
            SaveFileInfoPanel slot = saveFileInfoPanels[i];
            if (savedGame != null)
                slot.SetData(savedGame);
            else
                slot.SetEmptyData();
        }

        // Only the panel at selectionIndex is marked, and with -1 none is.
        for (int i = 0; i < saveFileInfoPanels.Count; i++)
        {
            saveFileInfoPanels[i].SetSelected(i == selectionIndex);
            saveFileInfoPanels[i].UpdateView();
        }
        backButton.UpdateView();
    }

    /// <summary>
    /// With selection 0, Left keeps 0. With 3 panels and selection 2, Right keeps 2. The sound
    /// plays even when the index does not change.
    /// </summary>
    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        // The canvas is enabled when the fade-in starts and disabled when the fade-out completes,
        // so all input goes to the confirmation panel during that time.
        if(confirmationPanel.baseCanvas.enabled)
        {
            confirmationPanel.ProcessInput(playerID, action);
            return;
        }

        // The short-circuit stops the code from indexing the list with -1 when nothing is
        // selected.
        bool panelHandledInput = selectionIndex >= 0 && saveFileInfoPanels[selectionIndex].HandleInput(playerID, action);
        if (panelHandledInput)
            return;

        switch (action)
        {
            case UIInputActions.Left:
                selectionIndex = Mathf.Max(0, selectionIndex - 1);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Right:
                selectionIndex = Mathf.Min(saveFileInfoPanels.Count - 1, selectionIndex + 1);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            case UIInputActions.Cancel:
                Close();
                break;
        }
    }

    void InitializeCloseButton()
    {
        // Back button
        backButton.OnMenuItemSubmit.RemoveAll();
        backButton.OnMenuItemSubmit.AddListener(Close);
    }

    void ShowConfirmationPanel()
    {
        // The alpha is reset to 0 so the fade starts from invisible even after OnShow set it to 1.
        confirmationPanel.baseCanvasGroup.alpha = 0f;
        confirmationPanel.baseCanvasGroup.DOFade(1f, 0.25f).OnStart(()=>{
            confirmationPanel.baseCanvas.enabled = true;
        });
        confirmationPanel.Show();
    }

    void HideConfirmationPanel()
    {
        // The canvas stays enabled for the 0.25 s fade, so input keeps reaching the panel until it
        // completes.
        confirmationPanel.baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(()=>{
            confirmationPanel.baseCanvas.enabled = false;
        });
    }

    /// <summary>
    /// Also sets the title; Save mode uses the new-game title key.
    /// </summary>
    public void SetMode(Mode mode)
    {
        this.mode = mode;
        switch(mode)
        {
            case Mode.Save:
                title.Translate("Script/TITLE_NEWGAME");
                break;
            case Mode.Load:
                title.Translate("Script/TITLE_LOADGAME");
                break;
        }
    }
}
