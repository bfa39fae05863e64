/*
 * Drives the settings page of the inventory. Awake builds the ordered list of menu items, prunes
 * the ones that do not apply to the running platform, wires pointer hover to selection, and then
 * ReInit gives every item its translated labels and change handlers. Showing the page resets the
 * selection and subscribes to language changes, which rerun ReInit, and hiding it unsubscribes and
 * saves. Navigation input goes first to the selected item and only then moves the selection up or
 * down. Most handlers write into the shared saved-settings object from Contexts, while window mode
 * and resolution are only stored and applied through Apply Changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingsMenuViewController : InventorySubViewController, IInputHandler
{
    [SerializeField] private ToggleMenuItem inputSystemTypeToggle = null;
    [SerializeField] private ToggleMenuItem gameModeToggle = null;
    [SerializeField] private ToggleMenuItem windowModeToggle = null;
    [SerializeField] private ToggleMenuItem resolutionToggle = null;
    [SerializeField] private ToggleMenuItem rumbleToggle = null;
    [SerializeField] private SliderMenuItem bgmVolumeSlider = null;
    [SerializeField] private SliderMenuItem sfxVolumeSlider = null;
    [SerializeField] private TextMenuItem controllerApplet = null;
    [SerializeField] private TextMenuItem gameCenter = null;
    [SerializeField] private TextMenuItem applyChanges = null;
    [SerializeField] private TextMenuItem changeProfile = null;
    [SerializeField] private TextMenuItem titleScreen = null;
    [SerializeField] private TextMenuItem buttonBindings = null;
    [SerializeField] private ButtonBindingsViewController buttonBindingsController;


    /// <summary>
    /// Items that navigation walks, in Up/Down order; selectionIndex indexes into this list, so
    /// items hidden for the platform must also be removed here or they could still be selected.
    /// </summary>
    private List<InventoryMenuItem> menuItems = null;

    /// <summary>
    /// Set on the first Return to Title submit so repeated submits do not start a second
    /// transition; only OnBeforeShow clears it.
    /// </summary>
    private bool returnToTitle = false;
    /// <summary>
    /// Becomes -1 under touch input (see UpdateView); otherwise it is clamped into the range of
    /// menuItems.
    /// </summary>
    private int selectionIndex = 0;
    private InputContext inputContext;
    /// <summary>
    /// Unscaled time at which the SFX slider last played its sample sound, used to throttle that
    /// sound while dragging.
    /// </summary>
    private float lastThrot = 0f;

    /// <summary>
    /// Cleared while the button bindings screen is open so HandleInput swallows all input; the
    /// bindings view's Hide callback sets it back.
    /// </summary>
    public bool willHandleInput = false;

    void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
        // This order is the on-screen navigation order, which differs from the order ReInit
        // initializes the items in.
        menuItems = new List<InventoryMenuItem>()
        {
            inputSystemTypeToggle,
            windowModeToggle,
            resolutionToggle,
            gameModeToggle,
            rumbleToggle,
            bgmVolumeSlider,
            sfxVolumeSlider,
            controllerApplet,
            buttonBindings,
            gameCenter,
            applyChanges,
            changeProfile,
            titleScreen,
        };

        Platform platform = Contexts.sharedInstance.config.platform.value;
        // Window mode, resolution, Apply Changes and button bindings exist only on macOS and
        // Windows; each is both deactivated and removed from the list so navigation skips it.
        if (!(platform == Platform.MacOS || platform == Platform.Windows))
        {
            windowModeToggle.gameObject.SetActive(false);
            resolutionToggle.gameObject.SetActive(false);
            applyChanges.gameObject.SetActive(false);
            buttonBindings.gameObject.SetActive(false);

            menuItems.Remove(windowModeToggle);
            menuItems.Remove(resolutionToggle);
            menuItems.Remove(applyChanges);
            menuItems.Remove(buttonBindings);
        }

        // Game Center is kept only on iOS, macOS and tvOS.
        if (!(platform == Platform.iOS || platform == Platform.MacOS || platform == Platform.tvOS))
        {
            gameCenter.gameObject.SetActive(false);
            menuItems.Remove(gameCenter);
        }

        // The touch/controller input toggle is kept only on iOS and Android.
        if (!(platform == Platform.iOS || platform == Platform.Android))
        {
            inputSystemTypeToggle.gameObject.SetActive(false);
            menuItems.Remove(inputSystemTypeToggle);
        }

        // The controller applet button is kept only on Switch. For example on Windows this pruning
        // leaves nine items: window mode, resolution, game mode, rumble, both volumes, button
        // bindings, Apply Changes and title screen.
        if (platform != Platform.Switch)
        {
            controllerApplet.gameObject.SetActive(false);
            menuItems.Remove(controllerApplet);
        }

        // 無課金アプリになったのでプロファイル切替ボタンは非表示にして登録を行わない
        changeProfile.gameObject.SetActive(false);
        menuItems.Remove(changeProfile);

        foreach (var item in menuItems)
        {
            // Hovering an item selects it, refreshes the highlight and plays the selection sound;
            // IndexOf runs against the final pruned list, so the index matches the one keyboard
            // navigation uses.
            item.OnPointerEnterRelay.AddListener(data =>
            {
                selectionIndex = menuItems.IndexOf(item);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            });
        }
        // Runs after pruning, but it still initializes the hidden items, which exist and are
        // merely inactive.
        ReInit();
    }

    protected override void OnBeforeShow()
    {
        returnToTitle = false;
        // Each opening starts with the top item selected.
        selectionIndex = 0;
        // Paired with the unsubscription in OnAfterHide, so labels are only rebuilt while the page
        // is shown.
        LocalizationHelper.OnLanguageChanged += OnLanguageChanged;
        willHandleInput = true;
        UpdateView();
    }

    protected override void OnAfterHide()
    {
        LocalizationHelper.OnLanguageChanged -= OnLanguageChanged;
        SavedSettings savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
        // Leaving the page saves settings without the window flag that ApplyChanges passes.
        savedSettings.Save();
    }

    private void OnLanguageChanged(string languageName)
    {
        // Every Initialize method clears its item's listeners with RemoveAll before adding one, so
        // rerunning ReInit on each language change does not stack duplicate handlers.
        ReInit();
        UpdateView();
    }

    private void ReInit()
    {
        InitializeInputSystemToggle();
        InitializeWindowModeToggle();
        InitializeResolutionToggle();
        InitializeRumbleToggle();
        InitializeBGMSlider();
        InitializeSFXSlider();
        InitializeGameModeToggle();
        InitializeControllerAppletButton();
        InitializeChangeProfileButton();
        InitializeGameCenter();
        InitializeButtonBindingsButton();
        InitializeApplyChangesButton();
        InitializeTitleScreenButton();
    }

    /// <summary>
    /// The enum value is cast straight to the toggle index, so the label order touch then
    /// controller pairs index 0 with Touch; the cancel path below relies on that by resetting to 0.
    /// </summary>
    private void InitializeInputSystemToggle()
    {
        string[] labelValues = new[]
        {
            LocalizationHelper.Translate("Script/INPUTTYPE_TOUCH"),
            LocalizationHelper.Translate("Script/INPUTTYPE_CONTROLLER"),
        };
        inputSystemTypeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_INPUTTYPE"));
        inputSystemTypeToggle.SetValues(labelValues);
        inputSystemTypeToggle.SetSelectionIndex((int)Contexts.sharedInstance.config.defaultInputSystemType.value);
        inputSystemTypeToggle.OnMenuItemToggle.RemoveAll();
        // The handler ignores the index it receives and flips the current config value instead.
        inputSystemTypeToggle.OnMenuItemToggle.AddListener(index =>
        {
            InputSystemType current = Contexts.sharedInstance.config.defaultInputSystemType.value;
            bool hasController = ControllerManager.Instance.GetControllerCount() > 0;

            // Because && binds tighter than ||, Console may always switch to Touch, but Touch may
            // only switch to Console when at least one controller is connected.
            if (current == InputSystemType.Touch && hasController || current == InputSystemType.Console)
            {
                current = current == InputSystemType.Console ? InputSystemType.Touch : InputSystemType.Console;
                // The config default and the live input context are both updated so the choice
                // holds now and at later starts.
                Contexts.sharedInstance.config.ReplaceDefaultInputSystemType(current);
                Contexts.sharedInstance.input.ReplaceInputSystemType(current);
                inputSystemTypeToggle.SetSelectionIndex((int)current);

                var savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
                savedSettings.inputSystemType = (int)current;
                // Saved at once, without waiting for the page to be hidden.
                savedSettings.Save();
                
                var gameMode = Contexts.sharedInstance.gameState.gameMode.value;
                // Touch input cannot keep two-player mode, so switching to touch drops the game to
                // single player.
                if (current == InputSystemType.Touch && gameMode == GameMode.TwoPlayer)
                {
                    Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
                }
            }
            else
            {
                // Reached only from Touch with no controller: a warning is shown and on close the
                // toggle is put back to index 0, undoing any move it made toward controller.
                ControllerManager.Instance.ShowControllerWarning(LocalizationHelper.Translate("Script/CONTROLLER_PREPARECONTROLLER_APPLE"), () => 
                {
                    inputSystemTypeToggle.SetSelectionIndex(0);
                    inputSystemTypeToggle.UpdateView();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                });
            }
        });
    }

    private void InitializeGameCenter()
    {
        gameCenter.SetText(LocalizationHelper.Translate("Script/APPLE_GAMECENTER"));
        gameCenter.OnMenuItemSubmit.RemoveAll();
        gameCenter.OnMenuItemSubmit.AddListener(() =>
        {
            GameServiceManager.Instance.ShowAchievementsUI();
        });
    }

    /// <summary>
    /// The toggle index is the GameMode value cast to int; the handler ignores the index and acts
    /// on the current mode.
    /// </summary>
    private void InitializeGameModeToggle()
    {
        string[] labelValues = new[]
        {
            LocalizationHelper.Translate("Script/GAMEMODE_SOLO"),
            LocalizationHelper.Translate("Script/GAMEMODE_COOP"),
        };
        gameModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_MULTIPLAYER_LABEL"));
        gameModeToggle.SetValues(labelValues);
        gameModeToggle.SetSelectionIndex((int)Contexts.sharedInstance.gameState.gameMode.value);
        gameModeToggle.OnMenuItemToggle.RemoveAll();
        gameModeToggle.OnMenuItemToggle.AddListener(index =>
        {
            GameMode currentGameMode = Contexts.sharedInstance.gameState.gameMode.value;
            Platform platform = Contexts.sharedInstance.config.platform.value;
            
            // On Switch the system controller applet is opened for the current player count and
            // the game mode itself is not changed here.
            if (platform == Platform.Switch)
            {
                var type = Contexts.sharedInstance.gameState.IsTwoPlayerMode()
                    ? ControllerSupportApplet.ControllerSupportType.TWO_PLAYERS
                    : ControllerSupportApplet.ControllerSupportType.SINGLE_PLAYER;
                ControllerSupportApplet.Instance.ShowApplet(type);

            }
            else
            {
                // アサインの解除
                if (currentGameMode == GameMode.TwoPlayer)
                {
                    // プレイヤー２のプレイをOFF
                    var player = Rewired.ReInput.players.GetPlayer(1);
                    // Player 1 in Rewired is the second player, who stops taking part; assignment
                    // is then started and ended in this order before dropping to single player.
                    player.isPlaying = false;

                    ControllerManager.Instance.StartAssignment();
                    ControllerManager.Instance.EndAssignment();

                    Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
                    UpdateView();
                }
                // アサインの付与
                else
                {
                    // コントローラーが不足していればコントローラー不足警告を表示して操作を行わない。
                    if (!IsCoopEnabled())
                    {
                        // Input is pushed to None so the menu stops reacting while the warning is
                        // up; the warning's close callback pops it, keeping push and pop balanced.
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                        ControllerManager.Instance.ShowControllerWarning(LocalizationHelper.GetControllerWarning(), () =>
                        {
                            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
                            UpdateView();
                            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                        });
                        return;
                    }

                    // IsCoopEnabled is already true past the check above, so this reduces to the
                    // mode being SinglePlayer; any other mode does nothing.
                    bool isFirstConnect = currentGameMode == GameMode.SinglePlayer && IsCoopEnabled();
                    if (isFirstConnect)
                    {
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

                        // コントローラーのアサインを行うとコントローラーのキーコンフィグが初期化されてしまうので退避
                        // アサイン失敗時にコントローラーのキーコンフィグを復元する
                        var currentInputSystemType = Contexts.sharedInstance.input.inputSystemType.value;
                        // The input type is saved before switching to Console so the failure path
                        // can restore it.
                        Contexts.sharedInstance.input.ReplaceInputSystemType(InputSystemType.Console);

                        // The mode is set to two-player before assignment so the view shows co-op
                        // while the interface is open; failure reverts it.
                        Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);

                        UpdateView();

                        // コントローラーアサイン画面を表示
                        // アサインに成功したら２人プレイでプレイヤーを２をプレイ可能にする
                        // アサインに失敗したら１人プレイでプレイヤーを２をプレイ不可能にして、コントローラのキーコンフィグも復元する
                        ControllerManager.Instance.ShowControllerAssignmentInterface(success =>
                        {
                            // Both outcomes pop the None state pushed above exactly once.
                            var player = Rewired.ReInput.players.GetPlayer(1);
                            if (success)
                            {
                                Debug.Log("Controller assignment succeeded");
                                player.isPlaying = true;
                                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                                // After the pop, the input state is set to UI directly and the
                                // inventory is toggled on the Map tab.
                                Contexts.sharedInstance.input.inputState.value = InputState.UI;
                                Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                            }
                            else
                            {
                                Debug.Log("Controller assignment failed");
                                // Failure reverts everything set before assignment: player two
                                // stops, the mode returns to single player and the saved input
                                // type comes back.
                                player.isPlaying = false;
                                Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
                                Contexts.sharedInstance.input.ReplaceInputSystemType(currentInputSystemType);
                                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                            }

                            UpdateView();
                        });
                    }
                }
            }
        });
    }

    /// <summary>
    /// The handler only sets the flag in saved settings; it takes effect when Apply Changes saves
    /// with window settings and applies them.
    /// </summary>
    private void InitializeWindowModeToggle()
    {
        windowModeToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_LABEL"));

        string[] labelValues = new[]
        {
            LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_FULLSCREEN"),
            LocalizationHelper.Translate("Script/OPTIONS_WINDOWMODE_WINDOWED")
        };
        windowModeToggle.SetValues(labelValues);
        // The index comes from the WindowMode enum cast, so the label order full screen then
        // windowed must match it.
        windowModeToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.isFullScreen
            ? (int)WindowMode.FullScreen
            : (int)WindowMode.Windowed);
        windowModeToggle.OnMenuItemToggle.RemoveAll();
        windowModeToggle.OnMenuItemToggle.AddListener(index =>
        {
            var isFullScreen = index == (int)WindowMode.FullScreen;
            Contexts.sharedInstance.framework.savedSettings.value.isFullScreen = isFullScreen;
        });
    }

    private void InitializeResolutionToggle()
    {
        SavedSettings savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
        resolutionToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RESOLUTION"));

        // Unity lists each size once per refresh rate, so the same width and height can repeat.
        Resolution[] resolutions = Screen.resolutions;
        string[] resolutionValues = new string[resolutions.Length];
        for (int i = 0; i < resolutions.Length; i++)
        {
            Resolution resolution = resolutions[i];
            resolutionValues[i] = $"{resolution.width}x{resolution.height}";
        }

        // Distinct keeps the first occurrence in order; for example 1920x1080 at 60 Hz and at 144
        // Hz become a single 1920x1080 entry.
        resolutionValues = resolutionValues.Distinct().ToArray();
        resolutionToggle.IgnoreRTL = true;
        resolutionToggle.SetValues(resolutionValues);

        // A saved size not offered by the screen gives IndexOf -1, which Max turns into 0, the
        // first listed resolution.
        int defaultResolutionIndex = Mathf.Max(0,
            Array.IndexOf(resolutionValues,
                $"{savedSettings.resolutionWidth}x{savedSettings.resolutionHeight}"));
        resolutionToggle.SetSelectionIndex(defaultResolutionIndex);
        resolutionToggle.OnMenuItemToggle.RemoveAll();
        resolutionToggle.OnMenuItemToggle.AddListener(index =>
        {
            // The index refers to the deduplicated array captured at init, and the string is split
            // back into width and height; like window mode, this is only stored until Apply
            // Changes.
            string[] splitResolution = resolutionValues[index].Split('x');
            savedSettings.resolutionWidth = int.Parse(splitResolution[0]);
            savedSettings.resolutionHeight = int.Parse(splitResolution[1]);
        });
    }

    private void InitializeBGMSlider()
    {
        bgmVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_BGMVOLUME"));
        // The slider starts from the saved volume and its handler writes the setting and pushes
        // the live volume on each change.
        bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);
        bgmVolumeSlider.OnValueChanged.RemoveAll();
        bgmVolumeSlider.OnValueChanged.AddListener(value =>
        {
            Contexts.sharedInstance.framework.savedSettings.value.bgmVolume = value;
            Contexts.sharedInstance.audio.ReplaceBGMVolume(value);
        });
    }

    private void InitializeSFXSlider()
    {
        sfxVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_SFXVOLUME"));
        sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);
        sfxVolumeSlider.OnValueChanged.RemoveAll();
        sfxVolumeSlider.OnValueChanged.AddListener(value =>
        {
            Contexts.sharedInstance.framework.savedSettings.value.sfxVolume = value;
            Contexts.sharedInstance.audio.ReplaceSFXVolume(value);

            // The sample sound plays only once at least sfxSoundThrottle seconds of unscaled time
            // have passed since the last one. For example with a throttle of 0.1 and changes at
            // 1.00, 1.05 and 1.12 seconds, it plays at 1.00 and 1.12.
            float time = Time.unscaledTime;
            float sinceLastTime = time - lastThrot;
            if (sinceLastTime >= SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.sfxSoundThrottle)
            {
                lastThrot = time;
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.sfxVolumeSample);
            }
        });
    }

    private void InitializeApplyChangesButton()
    {
        applyChanges.SetText(LocalizationHelper.Translate("Script/OPTIONS_APPLYCHANGES"));
        applyChanges.OnMenuItemSubmit.RemoveAll();
        applyChanges.OnMenuItemSubmit.AddListener(() =>
        {
            ApplyChanges();
        });
    }

    /// <summary>
    /// The change-profile item is hidden and removed from navigation in Awake, so nothing is bound
    /// to it.
    /// </summary>
    private void InitializeChangeProfileButton()
    {
    }

    private void InitializeTitleScreenButton()
    {
        titleScreen.SetText(LocalizationHelper.Translate("Script/OPTIONS_TITLESCREEN"));
        titleScreen.OnMenuItemSubmit.RemoveAll();
        titleScreen.OnMenuItemSubmit.AddListener(() =>
        {
            ReturnToTitle();
        });
    }

    private void InitializeControllerAppletButton()
    {
        controllerApplet.SetText(LocalizationHelper.Translate("Script/OPTIONS_CONTROLLERAPPLET"));
        controllerApplet.OnMenuItemSubmit.RemoveAll();
        controllerApplet.OnMenuItemSubmit.AddListener(() =>
        {
            ShowControllerApplet();
        });
    }

    private void InitializeButtonBindingsButton()
    {
        buttonBindings.SetText(LocalizationHelper.Translate("Script/OPTIONS_BUTTONBINDINGS"));
        buttonBindings.OnMenuItemSubmit.RemoveAll();
        buttonBindings.OnMenuItemSubmit.AddListener(() =>
        {
            ShowButtonBindings();
        });
    }
    
    public void UpdateView()
    {
        // Under touch input no item is highlighted; otherwise a stale index is pulled into range,
        // for example 12 with nine items becomes 8.
        selectionIndex = inputContext.inputSystemType.value == InputSystemType.Touch ? -1 : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

        // Toggles and sliders are resynced from shared state because handlers elsewhere, such as
        // controller assignment, can change it while the page is open.
        inputSystemTypeToggle.SetSelectionIndex((int)inputContext.inputSystemType.value);
        gameModeToggle.SetSelectionIndex((int)Contexts.sharedInstance.gameState.gameMode.value);
        bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);
        sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);

        for (int i = 0; i < menuItems.Count; i++)
        {
            menuItems[i].SetSelected(i == selectionIndex);
            menuItems[i].UpdateView();
        }
    }

    #region InputHandler

    bool IInputHandler.HandleInput(int playerId, UIInputActions action)
    {
        // While the bindings screen is open, returning true swallows input so this page does not
        // react behind it.
        if(!willHandleInput)
        {
            return true;
        }

        bool hasHandled = false;
        var currentOption = menuItems[selectionIndex];
        // The selected item gets the input first, so toggles and sliders can consume their own
        // actions before navigation sees them.
        hasHandled = currentOption.HandleInput(playerId, action);
        
        if (hasHandled)
            return true;

        int newSelectionIndex = selectionIndex;

        switch (action)
        {
            case UIInputActions.Up:
                // Movement clamps at both ends with no wraparound: Up at index 0 stays at 0, so no
                // sound plays and the view is not refreshed.
                newSelectionIndex = Mathf.Clamp(newSelectionIndex - 1, 0, menuItems.Count - 1);
                break;
            case UIInputActions.Down:
                newSelectionIndex = Mathf.Clamp(newSelectionIndex + 1, 0, menuItems.Count - 1);
                break;
            default:
                hasHandled = false;
                break;
        }

        if(newSelectionIndex != selectionIndex)
        {
            selectionIndex = newSelectionIndex;
            UpdateView();
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
        }

        return hasHandled;
    }

    #endregion
    
    /// <summary>
    /// Opens the controller applet with no player-count requirement.
    /// </summary>
    private void ShowControllerApplet()
    {
        ControllerSupportApplet.Instance.ShowApplet(ControllerSupportApplet.ControllerSupportType.NONE);
    }

    private void ApplyChanges()
    {
        var savedSettings = Contexts.sharedInstance.framework.savedSettings.value;
        // Saving with window settings comes first so the chosen window mode and resolution are
        // stored, and ApplySettings then puts them into effect.
        savedSettings.Save(saveWindowSettings : true);
        savedSettings.ApplySettings();

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
    }

    private void ReturnToTitle()
    {
        // Guards against a second submit while the transition is running.
        if (returnToTitle)
            return;

        returnToTitle = true;

        // Both audio tracks fade out over the same half second as the mask fade below.
        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.StopAmbient(0.5f);

        GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
        gui.isReturningToTitle = true;

        BlackMaskViewController blackMask = gui.panelCollection.blackMask;
        blackMask.gameObject.SetActive(true);

        Image blackMaskImage = blackMask.image;
        // Running tweens on the mask are killed and its alpha is forced to 0 so the fade always
        // starts from transparent.
        blackMaskImage.DOKill();

        Color transparentColor = blackMaskImage.color;
        transparentColor.a = 0f;
        blackMaskImage.color = transparentColor;

        // The sequence runs on unscaled time, so it proceeds under the half pause it applies: it
        // closes the inventory, blocks input, fades to black in 0.5 seconds, requests the title
        // scene, waits the camera transition's duration, then hides the mask.
        DOTween.Sequence()
               .SetUpdate(true)
               .AppendCallback(() =>
               {
                   gui.ToggleInventory(InventoryTabType.Map);
                   Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                   Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
               })
               .Append(blackMaskImage.DOFade(endValue: 1f, duration: 0.5f))
               .AppendCallback(() =>
                   Contexts.sharedInstance.framework.CreateSceneCommand(
                       SceneCommand.Change,
                       SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.titleSceneData,
                       SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.cameraTransitionData)
               )
               .AppendInterval(
                   SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.cameraTransitionData.duration)
               .AppendCallback(() =>
               {
                   blackMask.gameObject.SetActive(false);
                   gui.isReturningToTitle = false;
               });

    }

    /// <summary>
    /// ゲームモードの有効/無効を更新する
    /// コントローラー数に依存
    /// </summary>
    public void UpdateGameModeToggleItem(bool enabled)
    {
        Debug.Log($"[GA][SettingsMenuViewController][UpdateGameModeToggleItem] : enabled={enabled}");
        // Only the component's enabled flag changes; the toggle's value still follows the game
        // mode on the refresh below.
        gameModeToggle.enabled = enabled;
        UpdateView();
    }

    private bool IsCoopEnabled()
    {
        var controllerCount = ControllerManager.Instance.GetControllerCount();
        // Co-op needs two or more connected controllers.
        return controllerCount > 1;
    }

    private void ShowButtonBindings()
    {
        // Stops a second open while the bindings screen is already showing.
        if(!willHandleInput)
        {
            return;
        }

        willHandleInput = false;
        // The inventory fades out over 0.25 seconds on unscaled time and is then disabled and made
        // non-interactive, so pointer input cannot reach it behind the bindings screen.
        Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => 
            {
                Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = false;
                Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.interactable = false;
                Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.blocksRaycasts = false;
            });
        // Listeners are reset before adding so each open registers exactly one close handler.
        buttonBindingsController.OnClose.RemoveAll();
        buttonBindingsController.OnClose.AddListener(() =>
        {
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            // On close the inventory canvas and its interactivity come back at once, and input
            // handling resumes only after the bindings view finishes hiding.
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = true;
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.interactable = true;
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.blocksRaycasts = true;
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnComplete(() => 
            {
            });
            buttonBindingsController.Hide(() => willHandleInput = true);
            buttonBindingsController.blackBackgroundCanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => 
            {
            });
            buttonBindingsController.CanvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => 
            {
                Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(1, 0.25f).SetUpdate(true).OnComplete(() => 
                {
                    Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvas.enabled = true;
                });
                // This page's own canvas, inherited from its base, is re-enabled once the bindings
                // view has faded out.
                canvas.enabled = true;
            });
        });

        Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.canvasGroup.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() => 
        {
        });
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        // The bindings screen is shown right away, while the inventory is still fading out.
        buttonBindingsController.ShowInTitle();
    }

    private void InitializeRumbleToggle()
    {
        rumbleToggle.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_RUMBLE_LABEL"));

        string[] labelValues = new[]
        {
            LocalizationHelper.Translate("Script/OPTIONS_ON"),
            LocalizationHelper.Translate("Script/OPTIONS_OFF"),
        };
        rumbleToggle.SetValues(labelValues);
        // The labels are on then off, so rumble maps to index 0 and no rumble to index 1.
        rumbleToggle.SetSelectionIndex(Contexts.sharedInstance.framework.savedSettings.value.rumble ? 0 : 1);
        rumbleToggle.OnMenuItemToggle.RemoveAll();
        rumbleToggle.OnMenuItemToggle.AddListener(index =>
        {
            var rumble = index == 0;
            Contexts.sharedInstance.framework.savedSettings.value.rumble = rumble;
            // Turning rumble on gives both players a medium test rumble; turning it off only
            // stores the flag.
            if(rumble)
            {
                VibrationController.Instance.MediumRumble(PlayerId.Player1);
                VibrationController.Instance.MediumRumble(PlayerId.Player2);
            }
        });
    }
}
