/*
 * Drives the inventory screen. Awake hides the canvas and disables both character panels.
 * Initialize wires the equip, input-system and camera-boundary listeners, and TearDown removes
 * them. Show and Hide fade the canvas group, register for UI input and game-mode changes, and push
 * or pop the UI input state. Tab changes pass from the tabs controller through SetTabType into
 * UpdateView, which tweens the layout, while Show uses ShowForTabType to snap it instantly. UI
 * input goes first to the current tab's handler, then falls back to tab switching, panel swapping
 * and closing.
 */
using DG.Tweening;
using Sigtrap.Relays;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;

public class InventoryViewControllerV2 : MonoBehaviour, IUIInputListener, IGameModeListener, IAnyInputSystemTypeListener
{
    /// <summary>
    /// Current tab. SetTabType compares against it to skip redundant switches, while Show
    /// overwrites it directly.
    /// </summary>
    public InventoryTabType tabType = InventoryTabType.Map;

    public CanvasGroup canvasGroup;
    [SerializeField] public Canvas canvas;
    [SerializeField] private TabsViewControllerV2 tabsViewController;
    [SerializeField] private GridViewController gridViewController;
    [SerializeField] private PagerViewController pagerViewController;
    [SerializeField] private SettingsMenuViewController settingsMenuViewController;
    [SerializeField] private RectTransform pagerViewControllerTransform;
    [SerializeField] private RectTransform bottomLeftGroupTransform;
    [SerializeField] private RectTransform bottomRightGroupTransform;
    [SerializeField] private CanvasGroup sortButtonGroup;
    [SerializeField] private GoldCounter goldCounter;
    [SerializeField] private Button closeButton;
    [SerializeField] private InventoryCharacterViewController leftCharacterViewController;
    [SerializeField] private InventoryCharacterViewController rightCharacterViewController;

    /// <summary>
    /// Indexed by activeCharacterViewControllerIndex, with 0 for the left panel and 1 for the
    /// right, so 1 - index gives the other panel. Awake fills it.
    /// </summary>
    private InventoryCharacterViewController[] characterViewControllers =
        new InventoryCharacterViewController[2];

    [SerializeField] private CanvasGroup blackBackgroundCanvasGroup;
    [SerializeField] private InventoryCharacterRenderer characterRenderer;
    [BoxGroup("EquipAnimationParts")] [SerializeField] private Image leftEquipAnimationImage;
    [BoxGroup("EquipAnimationParts")] [SerializeField] private Image rightEquipAnimationImage;
    [BoxGroup("EquipAnimationParts")] [SerializeField] private Transform leftEquipmentEndPosition;
    [BoxGroup("EquipAnimationParts")] [SerializeField] private Transform rightEquipmentEndPosition;
    [SerializeField] private InventoryMinimapArrows inventoryMinimapArrows;

    private MetaIcons _metaIcons;

    /// <summary>
    /// Finds the object named MetaIcons on first use and caches its component. If no such object
    /// exists the result stays null, so every caller null-checks it.
    /// </summary>
    private MetaIcons metaIcons
    {
        get
        {
            if (_metaIcons == null)
            {
                var metaIconsGO = GameObject.Find("MetaIcons");
                if (metaIconsGO != null)
                {
                    _metaIcons = metaIconsGO.GetComponent<MetaIcons>();
                }
            }

            return _metaIcons;
        }
    }
    [SerializeField] private ButtonHint[] buttonHints;
    [SerializeField] private ConfirmationPanelViewController confirmationPanel;

    /// <summary>
    /// Changes as soon as Show or Hide is called, not when the fade ends.
    /// </summary>
    private bool isShown;
    /// <summary>
    /// 0 selects the left (Cat) panel and 1 the right (Dog) panel. Show sets it from player 0's
    /// character, and single-player swaps flip it.
    /// </summary>
    private int activeCharacterViewControllerIndex = 0;
    private InputContext inputContext;

    private void Awake()
    {
        // The canvas starts disabled. Show enables it, and the completion of Hide's fade disables
        // it again.
        canvas.enabled = false;
        inputContext = Contexts.sharedInstance.input;

        tabsViewController.OnTabSelect.AddListener(TabsViewController_OnTabSelect);
        // On these console platforms the close button is hidden, so Cancel or Exit input closes
        // the inventory. On other platforms a left click on the button toggles it through the GUI
        // base.
        if (Contexts.sharedInstance.config.platform.value == Platform.Switch ||
            Contexts.sharedInstance.config.platform.value == Platform.XboxOne ||
            Contexts.sharedInstance.config.platform.value == Platform.PS4)
        {
            closeButton.gameObject.SetActive(false);
        }
        else
        {
            closeButton.OnPointerClickAsRelay().AddListener(eventData =>
            {
                if (eventData.button == PointerEventData.InputButton.Left)
                {
                    Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                }
            });
        }

        // Must be filled before any index-based access, as in Show, OnGameMode or
        // ToggleActiveCharacterViewController.
        characterViewControllers[0] = leftCharacterViewController;
        characterViewControllers[1] = rightCharacterViewController;

        buttonHints_UpdateView();
        isShown = false;
        // Puts the camera pan, minimap icons and character panels into the same closed state that
        // Hide leaves them in.
        Contexts.sharedInstance.framework.cameraService.value.DisablePan();
        if (metaIcons != null)
        {
            metaIcons.DisableMinimapMode();
        }

        leftCharacterViewController.Disable();
        rightCharacterViewController.Disable();
        characterRenderer.Disable();
    }

    /// <summary>
    /// Depends on Awake having set inputContext. OnAnyInputSystemType is called once by hand so the
    /// hints match the current input system before the listener is registered for later changes.
    /// </summary>
    public void Initialize()
    {
        // Binds the canvas to the main camera as its render camera.
        canvas.worldCamera = Camera.main;
        goldCounter.Initialize();
        gridViewController.Initialize(leftCharacterViewController, rightCharacterViewController);
        leftCharacterViewController.Initialize(PlayerCharacter.Cat);
        rightCharacterViewController.Initialize(PlayerCharacter.Dog);
        leftCharacterViewController.OnItemEquipped.AddListener(OnLeftPanelItemEquipped);
        rightCharacterViewController.OnItemEquipped.AddListener(OnRightPanelItemEquipped);
        leftCharacterViewController.OnSpellEquipped.AddListener(OnLeftPanelSpellEquipped);
        rightCharacterViewController.OnSpellEquipped.AddListener(OnRightPanelSpellEquipped);
        OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        Contexts.sharedInstance.framework.cameraService.value.AddPanBoundaryListener(OnCameraBoundaryUpdated);
    }

    /// <summary>
    /// Removes every listener that Initialize added, after tearing down both character panels.
    /// </summary>
    public void TearDown()
    {
        leftCharacterViewController.TearDown();
        rightCharacterViewController.TearDown();
        leftCharacterViewController.OnItemEquipped.RemoveListener(OnLeftPanelItemEquipped);
        rightCharacterViewController.OnItemEquipped.RemoveListener(OnRightPanelItemEquipped);
        leftCharacterViewController.OnSpellEquipped.RemoveListener(OnLeftPanelSpellEquipped);
        rightCharacterViewController.OnSpellEquipped.RemoveListener(OnRightPanelSpellEquipped);
        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
        Contexts.sharedInstance.framework.cameraService.value.RemovePanBoundaryListener(OnCameraBoundaryUpdated);
    }

    public bool IsShown()
    {
        return isShown;
    }

    public void UpdateGameModeToggleItem(bool enabled)
    {
        settingsMenuViewController.UpdateGameModeToggleItem(enabled);
    }

    private void TabsViewController_OnTabSelect(InventoryTabType tabType)
    {
        SetTabType(tabType);
    }

    /// <summary>
    /// Reselecting the current tab does nothing, so no animation or sound plays. Otherwise it syncs
    /// both child controllers, tweens the layout over 0.25 s and plays the tab-change sound.
    /// </summary>
    private void SetTabType(InventoryTabType tabType)
    {
        if (this.tabType == tabType) return;
        this.tabType = tabType;
        tabsViewController.SetTabType(tabType);
        gridViewController.SetTabType(tabType);
        UpdateView(0.25f);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.tabChangedSFX);
    }

    /// <summary>
    /// Lays out the chosen tab instantly through ShowForTabType, not UpdateView, so opening does
    /// not animate between tabs. Only the overall canvas fade uses t.
    /// </summary>
    public void Show(InventoryTabType tabType = InventoryTabType.Map, float t = 0.25f)
    {
        canvas.enabled = true;
        this.tabType = tabType;
        tabsViewController.SetTabType(tabType);
        gridViewController.SetTabType(tabType);
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when the time scale
        // is zero. The UI input state is pushed only once the fade has completed.
        canvasGroup.DOFade(1f, t).SetUpdate(true).OnComplete(() =>
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
        });
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        isShown = true;
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        gridViewController.Activate();
        var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        // Player 0's character picks the starting panel: Cat gives 0 (left), and any other
        // character gives 1 (right).
        activeCharacterViewControllerIndex = playerEntity.playerCharacter.value == PlayerCharacter.Cat ? 0 : 1;
        // Two-player mode enables both panels. Single-player enables the active one and disables
        // the other.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            leftCharacterViewController.Enable();
            rightCharacterViewController.Enable();
        }
        else
        {
            characterViewControllers[activeCharacterViewControllerIndex].Enable();
            characterViewControllers[1 - activeCharacterViewControllerIndex].Disable();
        }

        leftCharacterViewController.UpdateView();
        rightCharacterViewController.UpdateView();
        characterRenderer.Enable();
        // Hide removes this registration, so game-mode changes are handled only while the
        // inventory is open.
        Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
        ShowForTabType(tabType);
        buttonHints_UpdateView();
    }

    /// <summary>
    /// Interaction and raycasts are cut at once. The canvas is disabled only after the fade
    /// completes.
    /// </summary>
    public void Hide(float t = 0.25f)
    {
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.DOFade(0f, t).SetUpdate(true).OnComplete(() =>
        {
            // A zero-duration hide skips popping the UI input state. The canvas is disabled either
            // way.
            if (t > 0f)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
            }

            canvas.enabled = false;
        });
        isShown = false;
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        gridViewController.Deactivate();
        Contexts.sharedInstance.framework.cameraService.value.DisablePan();
        if (metaIcons != null)
        {
            metaIcons.DisableMinimapMode();
        }

        leftCharacterViewController.Disable();
        rightCharacterViewController.Disable();
        characterRenderer.Disable();
        Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this);
    }

    /// <summary>
    /// In two-player mode nothing is swapped, and both panels are enabled. In single-player the
    /// index flips from 0 to 1 or back, and the outgoing panel's spell-equip mode is passed to the
    /// incoming panel's Enable. The button sound and both panel refreshes happen in either mode.
    /// </summary>
    private void ToggleActiveCharacterViewController()
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            leftCharacterViewController.Enable();
            rightCharacterViewController.Enable();
        }
        else
        {
            var currentCharacterViewController = characterViewControllers[activeCharacterViewControllerIndex];
            activeCharacterViewControllerIndex = 1 - activeCharacterViewControllerIndex;
            var nextCharacterViewController = characterViewControllers[activeCharacterViewControllerIndex];
            var isInSpellEquipMode = currentCharacterViewController.isInSpellEquipMode;
            currentCharacterViewController.Disable();
            nextCharacterViewController.Enable(isInSpellEquipMode);
        }

        Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
        leftCharacterViewController.UpdateView();
        rightCharacterViewController.UpdateView();
    }


    /// <summary>
    /// Tweens the layout for the current tab over t seconds. Map and Options also reset the pager
    /// with SetValues(0, -1) before animating.
    /// </summary>
    private void UpdateView(float t)
    {
        switch (tabType)
        {
            case InventoryTabType.Map:
                pagerViewController.SetValues(0, -1);
                pagerViewController.UpdateView();
                PlayAnimationForMapTab(t);
                break;

            case InventoryTabType.Equipments:
                PlayAnimationForEquipmentsTab(t);
                break;

            case InventoryTabType.Spells:
                PlayAnimationForSpellsTab(t);
                break;

            case InventoryTabType.Options:
                pagerViewController.SetValues(0, -1);
                pagerViewController.UpdateView();
                PlayAnimationForSettingsTab(t);
                break;
        }

        // Both character panels animate for the new tab whatever the tab is.
        PlayAnimationForTabType(t);
        // Camera pan, the transparent background, the minimap arrows and minimap icon mode are
        // used only on the Map tab in an overworld scene. Otherwise pan is turned off and the
        // background fades to opaque.
        if (tabType == InventoryTabType.Map && ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
        {
            Contexts.sharedInstance.framework.cameraService.value.EnablePan();
            blackBackgroundCanvasGroup.DOFade(0f, 0.25f).SetUpdate(true);
            inventoryMinimapArrows.Show(t);
            if (metaIcons != null)
            {
                metaIcons.EnableMinimapMode();
            }
        }
        else
        {
            Contexts.sharedInstance.framework.cameraService.value.DisablePan();
            // Stops any running fade on the background before starting this fade-in.
            blackBackgroundCanvasGroup.DOKill();
            blackBackgroundCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
            inventoryMinimapArrows.Hide(t);
        }
    }

    private void PlayAnimationForTabType(float t)
    {
        leftCharacterViewController.ShowForTabType(tabType, t);
        rightCharacterViewController.ShowForTabType(tabType, t);
    }

    /// <summary>
    /// With t &lt;= 0 the values are assigned directly instead of tweened; ShowForTabType uses this
    /// path. The Map layout moves the pager to y = -430 and both bottom groups to y = -250, shows
    /// the gold counter, and hides the sort buttons, grid and settings menu.
    /// </summary>
    private void PlayAnimationForMapTab(float t)
    {
        if (t <= 0f)
        {
            pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            goldCounter.canvasGroup.alpha = 1f;
            sortButtonGroup.alpha = 0f;
            // Hidden sort buttons must also stop blocking raycasts, because alpha 0 alone still
            // catches clicks.
            sortButtonGroup.blocksRaycasts = false;
            gridViewController.Hide(0f);
            settingsMenuViewController.Hide(0f);
            blackBackgroundCanvasGroup.alpha = 0f;
        }
        else
        {
            pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
            bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
            bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
            goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
            sortButtonGroup.DOFade(0f, t).SetUpdate(true);
            sortButtonGroup.blocksRaycasts = false;
            gridViewController.Hide(t);
            settingsMenuViewController.Hide(t);
            blackBackgroundCanvasGroup.DOFade(0f, t).SetUpdate(true);
        }
    }

    /// <summary>
    /// Differs from the Spells layout only in the sort buttons, which are shown and clickable here.
    /// There is no separate zero-duration branch, so ShowForTabType still tweens it with a duration
    /// of 0.
    /// </summary>
    private void PlayAnimationForEquipmentsTab(float t)
    {
        pagerViewControllerTransform.DOAnchorPosY(-230f, t).SetUpdate(true);
        bottomLeftGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        bottomRightGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        goldCounter.canvasGroup.DOFade(0f, t).SetUpdate(true);
        sortButtonGroup.DOFade(1f, t).SetUpdate(true);
        sortButtonGroup.blocksRaycasts = true;
        gridViewController.Show(t);
        settingsMenuViewController.Hide(t);
        blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    private void PlayAnimationForSpellsTab(float t)
    {
        pagerViewControllerTransform.DOAnchorPosY(-230f, t).SetUpdate(true);
        bottomLeftGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        bottomRightGroupTransform.DOAnchorPosY(0f, t).SetUpdate(true);
        goldCounter.canvasGroup.DOFade(0f, t).SetUpdate(true);
        sortButtonGroup.DOFade(0f, t).SetUpdate(true);
        sortButtonGroup.blocksRaycasts = false;
        gridViewController.Show(t);
        settingsMenuViewController.Hide(t);
        blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
    }

    /// <summary>
    /// Uses the same positions as the Map layout, but shows the settings menu and keeps the black
    /// background opaque.
    /// </summary>
    private void PlayAnimationForSettingsTab(float t)
    {
        if (t <= 0f)
        {
            pagerViewControllerTransform.anchoredPosition = new Vector2(0f, -430f);
            bottomLeftGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            bottomRightGroupTransform.anchoredPosition = new Vector2(0f, -250f);
            goldCounter.canvasGroup.alpha = 1f;
            sortButtonGroup.alpha = 0f;
            sortButtonGroup.blocksRaycasts = false;
            gridViewController.Hide(0f);
            settingsMenuViewController.Show(0f);
            blackBackgroundCanvasGroup.alpha = 1f;
        }
        else
        {
            pagerViewControllerTransform.DOAnchorPosY(-430f, t).SetUpdate(true);
            bottomLeftGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
            bottomRightGroupTransform.DOAnchorPosY(-250f, t).SetUpdate(true);
            goldCounter.canvasGroup.DOFade(1f, t).SetUpdate(true);
            sortButtonGroup.DOFade(0f, t).SetUpdate(true);
            sortButtonGroup.blocksRaycasts = false;
            gridViewController.Hide(t);
            settingsMenuViewController.Show(t);
            blackBackgroundCanvasGroup.DOFade(1f, t).SetUpdate(true);
        }
    }

    /// <summary>
    /// Button hints are refreshed on every input. Input goes first to the current tab's handler:
    /// the grid for Equipments and Spells, the settings menu for Options, and none for Map.
    /// </summary>
    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        buttonHints_UpdateView();
        IInputHandler inputHandler = null;
        if (tabType == InventoryTabType.Equipments || tabType == InventoryTabType.Spells)
        {
            inputHandler = gridViewController;
        }

        if (tabType == InventoryTabType.Options)
        {
            inputHandler = settingsMenuViewController;
        }

        // The shared actions below run only if there is no handler or the handler returns false.
        var didHandleInput = inputHandler != null && inputHandler.HandleInput(playerID, action);
        if (didHandleInput)
        {
            return;
        }

        switch (action)
        {
            case UIInputActions.Swap:
                // Swapping the active panel is allowed only in single-player on the Equipments or
                // Spells tab. Two-player mode already has both panels enabled.
                var isActiveCharacterViewControllerToggleable = !Contexts.sharedInstance.gameState.IsTwoPlayerMode() &&
                                                                (tabType == InventoryTabType.Equipments ||
                                                                 tabType == InventoryTabType.Spells);
                if (isActiveCharacterViewControllerToggleable)
                {
                    ToggleActiveCharacterViewController();
                }

                break;
            case UIInputActions.TopLeft:
                tabsViewController.SelectPreviousTab();
                break;
            case UIInputActions.TopRight:
                tabsViewController.SelectNextTab();
                break;
            case UIInputActions.Cancel:
            case UIInputActions.Exit:
                // Cancel and Exit both clear the settings menu's willHandleInput flag, then close
                // the inventory through ToggleInventory.
                settingsMenuViewController.willHandleInput = false;
                Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                break;
        }
    }

    /// <summary>
    /// Rebuilds panel state when the game mode changes while the inventory is open. Both panels are
    /// disabled first. Then both are enabled in two-player mode, or only the panel at the current
    /// index in single-player mode, which keeps the previously active side.
    /// </summary>
    void IGameModeListener.OnGameMode(GameStateEntity entity, GameMode value)
    {
        leftCharacterViewController.Disable();
        rightCharacterViewController.Disable();
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            leftCharacterViewController.Enable();
            rightCharacterViewController.Enable();
        }
        else
        {
            var currentCharacterViewController = characterViewControllers[activeCharacterViewControllerIndex];
            currentCharacterViewController.Enable();
        }

        leftCharacterViewController.UpdateView();
        rightCharacterViewController.UpdateView();
        buttonHints_UpdateView();
    }

    /// <summary>
    /// For the left panel the flying icon always starts at player 0's selected grid cell and ends
    /// at the fixed left end transform.
    /// </summary>
    private void OnLeftPanelItemEquipped(Equipment item)
    {
        var startPostion = gridViewController.GetPlayerSelectedCellPosition(0);
        leftEquipAnimationImage.sprite = item.itemData.icon;
        AnimateEquipImageToPosition(leftEquipAnimationImage, startPostion, leftEquipmentEndPosition.position);
    }

    /// <summary>
    /// The flying icon starts at player 1's selected cell in TwoPlayer mode and at player 0's
    /// otherwise, then ends at the fixed right end transform.
    /// </summary>
    private void OnRightPanelItemEquipped(Equipment item)
    {
        Vector3 startPostion;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
        {
            startPostion = gridViewController.GetPlayerSelectedCellPosition(1);
        }
        else
        {
            startPostion = gridViewController.GetPlayerSelectedCellPosition(0);
        }

        rightEquipAnimationImage.sprite = item.itemData.icon;
        AnimateEquipImageToPosition(rightEquipAnimationImage, startPostion, rightEquipmentEndPosition.position);
    }

    /// <summary>
    /// When the mode is not TwoPlayer, equipping a spell on the right panel first switches the
    /// active panel to the right side if needed. The icon then flies to that panel's equipped spell
    /// slot.
    /// </summary>
    private void OnRightPanelSpellEquipped(SpellAttained spell)
    {
        Vector3 startPostion;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
        {
            startPostion = gridViewController.GetPlayerSelectedCellPosition(1);
        }
        else
        {
            startPostion = gridViewController.GetPlayerSelectedCellPosition(0);
            if (!rightCharacterViewController.isActive)
            {
                ToggleActiveCharacterViewController();
            }
        }

        rightEquipAnimationImage.sprite = spell.data.icon;
        var endPosition = rightCharacterViewController.equippedSpellSlotPosition;
        AnimateEquipImageToPosition(rightEquipAnimationImage, startPostion, endPosition);
    }

    /// <summary>
    /// Only in SinglePlayer mode does this switch to the left panel when it is not active. Here the
    /// switch happens after the icon animation has started.
    /// </summary>
    private void OnLeftPanelSpellEquipped(SpellAttained spell)
    {
        var startPostion = gridViewController.GetPlayerSelectedCellPosition(0);
        leftEquipAnimationImage.sprite = spell.data.icon;
        var endPosition = leftCharacterViewController.equippedSpellSlotPosition;
        AnimateEquipImageToPosition(leftEquipAnimationImage, startPostion, endPosition);
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            if (!leftCharacterViewController.isActive)
            {
                ToggleActiveCharacterViewController();
            }
        }
    }

    /// <summary>
    /// Kills earlier tweens on both the image and its transform so a quick second equip restarts
    /// cleanly. It then resets size, position and alpha and moves the image to the target. A
    /// delayed fade runs alongside the move. Durations, easings and the delay all come from the
    /// equip animation config.
    /// </summary>
    private void AnimateEquipImageToPosition(Image image, Vector3 startPostion, Vector3 targetPosition)
    {
        image.DOKill();
        image.transform.DOKill();
        image.SetNativeSize();
        image.transform.position = startPostion;
        image.SetAlpha(1f);
        image.transform.DOMove(targetPosition, SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.movementDuration)
            .SetUpdate(true)
            .SetEase(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.movementEasing);
        image.DOFade(0f, SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeDuration)
            .SetUpdate(true)
            .SetEase(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeEasing)
            .SetDelay(SingletonScriptableObject<InventoryConfig>.Instance.equipAnimationConfig.fadeDelay);
    }

    private void buttonHints_UpdateView()
    {
        foreach (var buttonHint in buttonHints)
        {
            buttonHint.UpdateView();
        }
    }

    /// <summary>
    /// Called directly from Initialize, then by the input entity whenever the input system type
    /// changes. It keeps the button hints and the settings menu view in step with the current input
    /// system.
    /// </summary>
    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        buttonHints_UpdateView();
        settingsMenuViewController.UpdateView();
    }

    /// <summary>
    /// An arrow stays visible only in directions where the camera has not reached its pan boundary;
    /// for example, topReached = true hides the top arrow.
    /// </summary>
    private void OnCameraBoundaryUpdated(bool topReached, bool bottomReached, bool leftReached, bool rightReached)
    {
        inventoryMinimapArrows.UpdateVisibleArrows(!topReached, !bottomReached, !leftReached, !rightReached);
    }

    /// <summary>
    /// Instant counterpart of UpdateView, used by Show. It takes the same per-tab branches with a
    /// duration of 0 and sets the background alpha and arrows directly instead of fading them.
    /// </summary>
    private void ShowForTabType(InventoryTabType tabType)
    {
        switch (tabType)
        {
            case InventoryTabType.Map:
                pagerViewController.SetValues(0, -1);
                pagerViewController.UpdateView();
                PlayAnimationForMapTab(0f);
                break;

            case InventoryTabType.Equipments:
                PlayAnimationForEquipmentsTab(0f);
                break;

            case InventoryTabType.Spells:
                PlayAnimationForSpellsTab(0f);
                break;

            case InventoryTabType.Options:
                pagerViewController.SetValues(0, -1);
                pagerViewController.UpdateView();
                PlayAnimationForSettingsTab(0f);
                break;
        }

        PlayAnimationForTabType(0f);
        if (tabType == InventoryTabType.Map && ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
        {
            Contexts.sharedInstance.framework.cameraService.value.EnablePan();
            blackBackgroundCanvasGroup.alpha = 0f;
            inventoryMinimapArrows.Show(0f);
            if (metaIcons != null)
            {
                metaIcons.EnableMinimapMode();
            }
        }
        else
        {
            Contexts.sharedInstance.framework.cameraService.value.DisablePan();
            blackBackgroundCanvasGroup.alpha = 1f;
            inventoryMinimapArrows.Hide(0f);
        }
    }
}
