/*
 * Coordinates the game's GUI layer. Initialize subscribes to several shared-context entities,
 * creates or reuses the inventory, fullscreen image and upgrade panels, takes two trackers from
 * the pool and enables the GUI camera; TearDown reverses this. Execute keeps each player tracker
 * on only while its player is outside the game camera's view. Most Show methods fill a panel in
 * the master panel collection, attach a callback and then show it. Instruction text is resolved in
 * one place from several flags, and opening or closing the inventory pauses the game, swaps input
 * state and hides or restores the HUD, world buttons and instruction panel.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using I2.Loc;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;
using CatQuest.Data;
using Sirenix.OdinInspector;

public class GUIBase : MonoBehaviour, IUIInputListener, IGameOverListener, ILevelListener, IHUDVisibleListener, IInputStateListener, ICurrentQuestListener
{
    /// <summary>
    /// GUI camera, disabled from Awake until Initialize turns it on, and disabled again by
    /// TearDown.
    /// </summary>
    [SerializeField]
    private Camera camera;
    public Canvas mainCanvas;
    public Transform questArrowAnchor;
    public Transform worldButtonAnchor;

    public MasterPanelViewController panelCollection;

    [ReadOnly]
    [ShowInInspector]
    public InventoryViewControllerV2 inventoryViewController;
    [ReadOnly]
    [ShowInInspector]
    private FullscreenImagePanel fullscreenImagePanel;
    [ReadOnly]
    [ShowInInspector]
    private UpgradePanelViewControllerV2 upgradePanelViewController;

    [Required]
    public HUDController hUDController;
    
    public Sprite catEquipIcon;
    public Sprite dogEquipIcon;

    [BoxGroup("Mobile")]
    public Sprite emptySlotSprite;
    [BoxGroup("Mobile")]
    public bool skillUIShowing;

    private TargetTrackerViewController player1Tracker;
    private TargetTrackerViewController player2Tracker;
    /// <summary>
    /// Player objects the trackers follow; null until AssignTrackers runs, and reset to null in
    /// TearDown so that the next Execute reassigns them.
    /// </summary>
    private GameObject player1;
    private GameObject player2;
    /// <summary>
    /// Action id passed to the instruction panel for tutorial text; -1 when the current instruction
    /// is not a tutorial one.
    /// </summary>
    private int tutorialActionId = -1;
    public bool isSmallDevice;

    public bool showTrackers { get; private set; }

    public bool isReturningToTitle;

    private CanvasGroup questArrowAnchorCanvasGroup;
    private CanvasGroup worldButtonAnchorCanvasGroup;

    /// <summary>
    /// Flags combined by UpdateInstructionPanel; the chest and two-player flags replace
    /// currentInstruction with fixed localized text.
    /// </summary>
    private bool showTwoPlayerInstruction;
    private bool showMonsterChestInstruction;
    private bool showGoldChestInstruction;
    private bool showTutorialInstruction;
    private string currentInstruction;

    /// <summary>
    /// False while the quest complete, upgrade or inventory screen is up; UpdateInstructionPanel
    /// then hides the instruction panel whatever its content.
    /// </summary>
    private bool instructionPanelVisible;

    /// <summary>
    /// Set when the level listener is registered; OnLevel consumes it to skip the first callback
    /// after registration.
    /// </summary>
    private bool isLevelListenerJustAdded;

    /// <summary>
    /// Starts hidden, with the GUI camera off and the HUD hidden instantly before Initialize runs.
    /// The canvas groups are cached here for the later fade calls.
    /// </summary>
    private void Awake()
    {
        DisableGUICamera();
        hUDController.SetHUDVisibility(false, 0f);

        questArrowAnchorCanvasGroup = questArrowAnchor.GetComponent<CanvasGroup>();
        worldButtonAnchorCanvasGroup = worldButtonAnchor.GetComponent<CanvasGroup>();
    }

    public void Initialize()
    {
        showTrackers = true;

        // Each listener added here has a matching remove call in TearDown.
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        Contexts.sharedInstance.gameState.gameOverEntity.AddGameOverListener(this);
        Contexts.sharedInstance.gameState.levelEntity.AddLevelListener(this);
        Contexts.sharedInstance.gUI.hUDVisibleEntity.AddHUDVisibleListener(this);
        Contexts.sharedInstance.input.inputStateEntity.AddInputStateListener(this);
        Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);

        // Makes OnLevel ignore its next call, so the first notification after AddLevelListener is
        // skipped.
        isLevelListenerJustAdded = true;

        // Screen diagonal in inches is the pixel diagonal divided by dots per inch. Example:
        // 2048x1536 at 264 dpi gives 2560/264 ≈ 9.697, rounded to one decimal as 9.7.
        float diagonal = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
        diagonal = Mathf.Round(diagonal * 10f) / 10f;
        // Small means under 7.9 inches after rounding; Approximately keeps a rounded 7.9 from
        // counting as small despite float error, so 9.7 is not small.
        isSmallDevice = !(Mathf.Approximately(diagonal, 7.9f) || diagonal > 7.9f);

        panelCollection.Initialize();


        hUDController.Initialize();
        // Swaps reported by the HUD re-run AssignTrackers, so each tracker follows the right
        // player.
        hUDController.swapOccurred += OnSwapOccurred;

        IGameObjectPoolService poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
        // Both trackers come from the same prefab; AssignTrackers later gives each one its type
        // and target.
        player1Tracker = poolService.GetInstance<TargetTrackerViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.tracker);
        player2Tracker = poolService.GetInstance<TargetTrackerViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.tracker);


        EnableGUICamera();

        // Each of these panels is instantiated under this transform only when its reference is
        // empty, so a reused GUIBase keeps its instances across Initialize calls.
        if (inventoryViewController == null)
        {
            inventoryViewController = GameObject.Instantiate(InventoryConfig.Instance.inventoryViewControllerPrefab, this.transform).GetComponent<InventoryViewControllerV2>();
        }

        inventoryViewController.Initialize();

        if (fullscreenImagePanel == null)
        {
            fullscreenImagePanel = GameObject.Instantiate(Contexts.sharedInstance.config.gameConfig.value.prefabs.fullscreenImagePanelPrefab, this.transform).GetComponent<FullscreenImagePanel>();
        }

        fullscreenImagePanel.Initialize();


        if (upgradePanelViewController == null)
        {
            upgradePanelViewController = GameObject.Instantiate(InventoryConfig.Instance.upgradePanelViewControllerPrefab, this.transform).GetComponent<UpgradePanelViewControllerV2>();
        }

        upgradePanelViewController.Initialize();

        // ClearInstruction only resets flags and does not redraw, so nothing appears until a Show
        // instruction call sets content.
        instructionPanelVisible = true;
        ClearInstruction();

        isReturningToTitle = false;
    }

    /// <summary>
    /// Undoes Initialize: listeners are removed, panels and HUD torn down, the swap handler
    /// detached and the camera disabled. Player references are nulled so a later Execute reassigns
    /// the trackers.
    /// </summary>
    public void TearDown()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        Contexts.sharedInstance.gameState.gameOverEntity.RemoveGameOverListener(this);
        Contexts.sharedInstance.gameState.levelEntity.RemoveLevelListener(this);
        Contexts.sharedInstance.gUI.hUDVisibleEntity.RemoveHUDVisibleListener(this, false);
        Contexts.sharedInstance.input.inputStateEntity.RemoveInputStateListener(this);
        Contexts.sharedInstance.gameState.currentQuestEntity.RemoveCurrentQuestListener(this);

        panelCollection.TearDown();


        hUDController.TearDown();
        hUDController.swapOccurred -= OnSwapOccurred;

        player1 = null;
        player2 = null;

        DisableGUICamera();

        inventoryViewController.TearDown();
        fullscreenImagePanel.TearDown();
        upgradePanelViewController.TearDown();

        ClearInstruction();
    }

    public void EnableGUICamera()
    {
        camera.enabled = true;
    }

    public void DisableGUICamera()
    {
        camera.enabled = false;
    }

    /// <summary>
    /// Assigns trackers lazily on the first call after Initialize or TearDown. While the inventory
    /// is shown both trackers are off; otherwise each is on only while its player is outside the
    /// game camera's viewport.
    /// </summary>
    public void Execute()
    {
        if (player1 == null)
        {
            AssignTrackers();
        }

        if (inventoryViewController.IsShown())
        {
            player1Tracker.TurnOn(false);
            player2Tracker.TurnOn(false);
        }
        else
        {
            if (PositionInView(player1.transform.position))
            {
                player1Tracker.TurnOn(false);
            }
            else
            {
                player1Tracker.TurnOn(true);
            }

            if (PositionInView(player2.transform.position))
            {
                player2Tracker.TurnOn(false);
            }
            else if (!Contexts.sharedInstance.gameState.isFlying)
            {
                player2Tracker.TurnOn(true);
            }
        }
    }

    /// <summary>
    /// Converts a world point to canvas space through screen coordinates: the game camera projects
    /// the point to screen, and the canvas's world camera unprojects it back. The screen z from the
    /// game camera is reused as depth.
    /// </summary>
    public Vector3 WorldToCanvasPoint(Vector3 worldPoint)
    {

        Vector3 screenPosition = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(worldPoint);
        Vector3 canvasPosition = mainCanvas.worldCamera.ScreenToWorldPoint(screenPosition);
        return canvasPosition;
    }

    public void ProcessInput(int playerID, UIInputActions action)
    {
        panelCollection.ProcessInput(playerID, action);
    }

    /// <summary>
    /// Listener callback for UI input; forwards the player id and action to the panel collection
    /// through ProcessInput.
    /// </summary>
    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        ProcessInput(playerID, action);
    }

    /// <summary>
    /// Reacts only when gameOver is true and the GUI is not returning to title. It stops music,
    /// plays the game-over sound and disables spell animation events, then resets to the main
    /// overworld with the dungeon camera transition once the game-over sequence finishes.
    /// </summary>
    public void OnGameOver(GameStateEntity entity, bool gameOver)
    {
        if (gameOver && !isReturningToTitle)
        {
            Contexts.sharedInstance.audio.StopBGM(0.5f);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.gameOver);
            Contexts.sharedInstance.combat.SetSpellAnimationEventsActive(false);

            panelCollection.StartGameOverSequence(() =>
            {
                Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Reset, Contexts.sharedInstance.config.gameConfig.value.scenes.mainOverworld, Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.dungeon);
            });
        }
    }

    /// <summary>
    /// Viewport coordinates run from 0 to 1 on both axes inside the view; the bounds are inclusive,
    /// so a point exactly on an edge counts as in view. Depth is not checked.
    /// </summary>
    public bool PositionInView(Vector3 position)
    {
        Vector3 viewport = ProCamera2D.Instance.GameCamera.WorldToViewportPoint(position);
        if (viewport.x > 1f || viewport.x < 0 || viewport.y > 1 || viewport.y < 0)
        {
            return false;
        }
        return true;
    }

    private void OnSwapOccurred()
    {
        AssignTrackers();
    }

    /// <summary>
    /// Player ids 0 and 1 map to player1 and player2. Which tracker shows the cat icon depends on
    /// isPlayer1Cat, so after a swap the icons follow the players.
    /// </summary>
    private void AssignTrackers()
    {
        GameEntity entity1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity entity2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        player1 = entity1.view.gameObject;
        player2 = entity2.view.gameObject;

        if (Contexts.sharedInstance.gameState.isPlayer1Cat)
        {
            player1Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerCat, player1.transform);
            player2Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerDog, player2.transform);
        }
        else
        {
            player1Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerDog, player1.transform);
            player2Tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.PlayerCat, player2.transform);
        }
    }

    public void SetTrackersVisible(bool show)
    {
        showTrackers = show;
    }

    [Button]
    public void FadeToBlack()
    {
        panelCollection.blackMask.FadeInFull();
    }

    [Button]
    public void BlackFadeOut()
    {
        panelCollection.blackMask.FadeOut();
    }

    /// <summary>
    /// The first call after Initialize is swallowed (see isLevelListenerJustAdded); later level
    /// changes go on to the panel collection.
    /// </summary>
    public void OnLevel(GameStateEntity entity, int value)
    {
        if (isLevelListenerJustAdded)
        {
            isLevelListenerJustAdded = false;
            return;
        }

        panelCollection.OnLevel(entity, value);
    }

    /// <summary>
    /// Null or empty titles are ignored, leaving any current cave title as it is.
    /// </summary>
    public void ShowCaveTitle(string title)
    {
        if (string.IsNullOrEmpty(title))
        {
            return;
        }

        panelCollection.caveTitle.SetData(title);
        panelCollection.ShowCaveTitle();
    }

    /// <summary>
    /// A final wave shows a fixed translated label; otherwise the wave number is formatted into a
    /// localized template. The second argument to SetDataForTrial is true only for non-final waves.
    /// </summary>
    public void ShowTrialWaveNumber(int waveNumber, bool isFinalWave)
    {
        string translation = isFinalWave ? LocalizationHelper.Translate("Script/TRIAL_FINALWAVE") : string.Format(ScriptLocalization.Script.TRIAL_WAVE_NUMBER_FORMAT, waveNumber);
        panelCollection.caveTitle.SetDataForTrial(translation, !isFinalWave);

        panelCollection.ShowCaveTitle();
    }

    public void HideCaveTitle()
    {
        panelCollection.HideCaveTitle();
    }

    /// <summary>
    /// Null or empty titles are ignored; otherwise isMainQuest is set on the title panel after its
    /// data and before it is shown.
    /// </summary>
    public void ShowQuestTitle(string title, bool isMainQuest)
    {
        if (string.IsNullOrEmpty(title))
        {
            return;
        }

        panelCollection.questTitle.SetData(title);
        panelCollection.questTitle.isMainQuest = isMainQuest;

        panelCollection.ShowQuestTitle();
    }

    public void ShowQuestHint(string title, bool isMainQuest)
    {
        hUDController.ShowQuestHint(title, isMainQuest);
    }

    public void HideQuestHint()
    {
        hUDController.HideQuestHint();
    }

    /// <summary>
    /// Each panel method here follows the same order: set the data, register the close callback,
    /// then show, so the callback is attached before the panel can close.
    /// </summary>
    public void ShowMessage(string[] messages, Action callback, Sprite image = null)
    {
        panelCollection.message.SetData(messages, image);
        panelCollection.message.AddPanelCloseCallback(callback);

        panelCollection.ShowMessagePanel();
    }

    public void ShowTutorialMessage(string[] messages, int actionId, Action callback, Sprite image = null)
    {
        panelCollection.message.SetDataForTutorial(messages, actionId, image);
        panelCollection.message.AddPanelCloseCallback(callback);

        panelCollection.ShowMessagePanel();
    }

    public void ShowItem(EquipmentItemData item, Action callback)
    {
        panelCollection.item.SetData(item);
        panelCollection.item.AddPanelCloseCallback(callback);

        panelCollection.ShowItemPanel();
    }

    /// <summary>
    /// Spells use the same item panel as equipment, through the SpellData overload of SetData.
    /// </summary>
    public void ShowSpell(SpellData spell, Action callback)
    {
        panelCollection.item.SetData(spell);
        panelCollection.item.AddPanelCloseCallback(callback);

        panelCollection.ShowItemPanel();
    }

    /// <summary>
    /// listeningPlayerID defaults to -1 and is passed to the confirmation panel along with the
    /// message.
    /// </summary>
    public void ShowConfirmation(string message, Action<bool> callback, int listeningPlayerID = -1)
    {
        panelCollection.confirmation.SetData(message, listeningPlayerID);
        panelCollection.confirmation.AddConfirmationCallback(callback);

        panelCollection.ShowConfirmationPanel();
    }

    public void ShowQuestConfirmation(string message, string title, int level, Action<bool> callback)
    {
        panelCollection.confirmation.SetDataForQuest(message, title, level);
        panelCollection.confirmation.AddConfirmationCallback(callback);

        panelCollection.ShowConfirmationPanel();
    }

    
    public void ShowDialog(Dialog dialog, Action callback)
    {
        panelCollection.dialog.SetData(dialog);
        panelCollection.dialog.AddPanelCloseCallback(callback);
        
        panelCollection.ShowDialog();
    }

    /// <summary>
    /// Hides the instruction panel while this panel is up. The wrapped close callback restores it
    /// and then invokes the caller's callback directly, so that callback must not be null.
    /// </summary>
    public void ShowQuestComplete(int gold, int exp, Action callback)
    {
        MakeInstructionPanelVisible(false);

        panelCollection.questComplete.SetData(gold, exp);
        panelCollection.questComplete.AddPanelCloseCallback(() =>
        {
            MakeInstructionPanelVisible(true);
            callback.Invoke();
        });

        panelCollection.ShowQuestCompletePanel();
    }

    public void ShowFullscreenDialog(string[] messages, Action callback)
    {
        panelCollection.fullscreenDialog.SetData(messages);
        panelCollection.fullscreenDialog.AddPanelCloseCallback(callback);

        panelCollection.ShowFullscreenDialogPanel();
    }

    /// <summary>
    /// A plain instruction clears tutorial mode and its action id before redrawing.
    /// </summary>
    public void ShowInstruction(string message)
    {
        currentInstruction = message;
        showTutorialInstruction = false;
        tutorialActionId = -1;
        UpdateInstructionPanel();
    }

    /// <summary>
    /// The action id reaches the panel only when no chest or two-player message overrides the text.
    /// </summary>
    public void ShowTutorialInstruction(string message, int actionId)
    {
        currentInstruction = message;
        showTutorialInstruction = true;
        tutorialActionId = actionId;
        UpdateInstructionPanel();
    }

    /// <summary>
    /// Clears only the base instruction; chest and two-player messages still show if their flags
    /// are set.
    /// </summary>
    public void HideInstruction()
    {
        currentInstruction = null;
        UpdateInstructionPanel();
    }

    public void ShowTwoPlayerInstruction()
    {
        showTwoPlayerInstruction = true;
        UpdateInstructionPanel();
    }

    /// <summary>
    /// Redraws only when the flag was set, while the chest hide methods always redraw.
    /// </summary>
    public void HideTwoPlayerInstruction()
    {
        if (showTwoPlayerInstruction)
        {
            showTwoPlayerInstruction = false;
            UpdateInstructionPanel();
        }
    }

    public void ShowMonsterChestInstruction()
    {
        showMonsterChestInstruction = true;
        UpdateInstructionPanel();
    }

    public void HideMonsterChestInstruction()
    {
        showMonsterChestInstruction = false;
        UpdateInstructionPanel();
    }

    public void ShowGoldChestInstruction()
    {
        showGoldChestInstruction = true;
        UpdateInstructionPanel();
    }

    public void HideGoldChestInstruction()
    {
        showGoldChestInstruction = false;
        UpdateInstructionPanel();
    }

    private bool IsInstructionShown()
    {
        return panelCollection.instruction.baseCanvas.enabled;
    }

    /// <summary>
    /// Each later check overwrites the earlier one, so two-player wins over gold chest, then
    /// monster chest, then currentInstruction. Example: with currentInstruction set and
    /// showGoldChestInstruction true, the gold chest text is shown through SetData, not the
    /// tutorial path.
    /// </summary>
    private void UpdateInstructionPanel()
    {
        string instruction = currentInstruction;
        bool makeHUDInstructionPanelVisible = false;

        if (showMonsterChestInstruction)
        {
            instruction = LocalizationHelper.Translate("Script/MONSTER_CHEST_INSTRUCTION");
            makeHUDInstructionPanelVisible = true;
        }

        if (showGoldChestInstruction)
        {
            instruction = LocalizationHelper.Translate("Script/GOLD_CHEST_INSTRUCTION");
            makeHUDInstructionPanelVisible = true;
        }

        if (showTwoPlayerInstruction)
        {
            instruction = LocalizationHelper.Translate("Script/TWO_PLAYERS_REQUIRED_INSTRUCTION");
            makeHUDInstructionPanelVisible = true;
        }

        // Null means nothing to show; an empty string still counts as text.
        bool instructionEnabled = instruction != null;

        if (instructionEnabled)
        {
            // Tutorial formatting applies only to currentInstruction itself, never to an override
            // message.
            if (!makeHUDInstructionPanelVisible && showTutorialInstruction)
            {
                panelCollection.instruction.SetDataForTutorial(instruction, 0, tutorialActionId);
            }
            else
            {
                panelCollection.instruction.SetData(instruction);
            }
        }
        else
        {
            panelCollection.HideInstructionPanel();
        }

        // When instructionPanelVisible is false the panel is hidden even if there is text. The
        // data set above is kept for when it becomes visible again.
        if (instructionPanelVisible)
        {
            if (instructionEnabled)
            {
                panelCollection.ShowInstructionPanel();
            }
        }
        else
        {
            panelCollection.HideInstructionPanel();
        }
    }

    /// <summary>
    /// Uses the same 0.4 second fade as the input-state and HUD-visible listeners.
    /// </summary>
    public void ShowHUD(bool show)
    {
        hUDController.SetHUDVisibility(show, 0.4f);
    }

    /// <summary>
    /// Hides the HUD, world buttons and instruction panel before showing; HideUpradePanel restores
    /// all three.
    /// </summary>
    public void ShowUpgradePanel(UpgradePanelType type)
    {
        ShowHUD(false);
        MakeWorldButtonsVisible(false, 0.5f);
        MakeInstructionPanelVisible(false);

        upgradePanelViewController.SetUpgradePanelType(type);
        upgradePanelViewController.Show();
    }

    public void HideUpradePanel()
    {
        upgradePanelViewController.Hide();

        ShowHUD(true);
        MakeWorldButtonsVisible(true, 0.5f);
        MakeInstructionPanelVisible(true);
    }

    /// <summary>
    /// Opens only; ToggleInventory does the work, so its input-state check still applies.
    /// </summary>
    public void ShowInventory(InventoryTabType tabType = InventoryTabType.Options)
    {
        if (!inventoryViewController.IsShown())
        {
            ToggleInventory(tabType);
        }
    }

    /// <summary>
    /// Closes only; the tab passed to ToggleInventory is not used on the close path.
    /// </summary>
    public void HideInventory()
    {
        if (inventoryViewController.IsShown())
        {
            ToggleInventory(InventoryTabType.Map);
        }
    }

    /// <summary>
    /// Opening requires the World input state and closing requires the UI input state; otherwise
    /// the call does nothing. Opening pauses fully, pushes an input state, shows the cursor, zooms
    /// out on the overworld and hides the HUD elements. Closing pops that state, unpauses, hides
    /// the cursor, zooms back in and restores each element.
    /// </summary>
    public void ToggleInventory(InventoryTabType tabType = InventoryTabType.Map)
    {
        if (!inventoryViewController.IsShown())
        {
            if(Contexts.sharedInstance.input.inputState.value != InputState.World)
            {
                return;
            }
            
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

            Contexts.sharedInstance.input.ShowCursor();

            if(ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld){
                Contexts.sharedInstance.gUI.CreateZoomCommand(CameraZoomCommand.Out);
            }
            
            ShowHUD(false);
            MakeWorldButtonsVisible(false, 0.5f);
            MakeInstructionPanelVisible(false);

            inventoryViewController.Show(tabType, 0.25f);

            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.inventoryOpenedSFX);
        }
        else
        {
            if(Contexts.sharedInstance.input.inputState.value != InputState.UI)
            {
                return;
            }
            
            inventoryViewController.Hide(0.25f);
            
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);

            Contexts.sharedInstance.input.HideCursor();
            
            if(ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld){
                Contexts.sharedInstance.gUI.CreateZoomCommand(CameraZoomCommand.In);
            }
            
            ShowHUD(true);
            MakeWorldButtonsVisible(true, 0.5f);
            MakeInstructionPanelVisible(true);

            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.inventoryClosedSFX);
        }
    }

    public void ShowFullscreenImagePanel(Sprite sprite, float scale, float duration, Ease ease)
    {
        fullscreenImagePanel.SetData(sprite);
        fullscreenImagePanel.Show(scale, duration, ease);
    }

    public void HideFullscreenImagePanel()
    {
        fullscreenImagePanel.Hide();
    }

    public void ShowSavingPanel()
    {
        panelCollection.ShowLoadingPanel();
    }

    /// <summary>
    /// The fade runs on unscaled time through SetUpdate(true), while interactable switches at once
    /// rather than after the fade.
    /// </summary>
    public void MakeQuestArrowsVisible(bool visible, float fadeDuration = 0.5f)
    {
        questArrowAnchorCanvasGroup.DOFade(visible ? 1f : 0f, fadeDuration).SetUpdate(true);
        questArrowAnchorCanvasGroup.interactable = visible;
    }

    public void MakeWorldButtonsVisible(bool visible, float fadeDuration = 0.5f)
    {
        worldButtonAnchorCanvasGroup.DOFade(visible ? 1f : 0f, fadeDuration).SetUpdate(true);
        worldButtonAnchorCanvasGroup.interactable = visible;
    }

    private void MakeInstructionPanelVisible(bool visible)
    {
        instructionPanelVisible = visible;
        UpdateInstructionPanel();
    }

    /// <summary>
    /// Resets the base instruction and the two-player and monster chest flags without redrawing the
    /// panel.
    /// </summary>
    private void ClearInstruction()
    {
        showTwoPlayerInstruction = false;
        showMonsterChestInstruction = false;
        currentInstruction = null;
    }

    /// <summary>
    /// The HUD is visible only in the World input state; the value is written to the HUD-visible
    /// component and also applied directly to the HUD.
    /// </summary>
    void IInputStateListener.OnInputState(InputEntity entity, InputState value)
    {
        var isVisible = value == InputState.World;
        Contexts.sharedInstance.gUI.ReplaceHUDVisible(isVisible);
        hUDController.SetHUDVisibility(isVisible, 0.4f);
    }

    void IHUDVisibleListener.OnHUDVisible(GUIEntity entity, bool value)
    {
        hUDController.SetHUDVisibility(value, 0.4f);

    }

    /// <summary>
    /// A null quest hides the hint; otherwise the localized title is shown, marked as a main quest
    /// unless the quest is a side quest.
    /// </summary>
    void ICurrentQuestListener.OnCurrentQuest(GameStateEntity entity, QuestID questID)
    {
        if (questID != null)
        {
            var questTitle = LocalizationHelper.GetQuestTitle(questID);
            ShowQuestHint(questTitle, !questID.isSideQuest);
        }
        else
        {
            HideQuestHint();
        }
    }
}
