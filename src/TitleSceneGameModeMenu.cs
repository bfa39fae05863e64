/*
 * Title-screen menu for choosing solo, co-op or quit, driven by both pointer hover and directional
 * UI input. Initialize builds the item list, wires hover, submit and controller-count listeners,
 * and drops the quit item on console and mobile platforms; TearDown undoes that wiring. Show and
 * Hide fade and slide the panel, and UpdateView clamps the selection and refreshes the highlight
 * and the co-op item's state. Solo sets single-player mode at once, while co-op first confirms two
 * controllers through the Switch applet or the controller-assignment interface before setting
 * two-player mode. Both paths then call the showGameMenu callback passed to Initialize.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using UnityEngine;

public class TitleSceneGameModeMenu : MonoBehaviour, IInputHandler {
    [Header("[ Game Mode Menu ]")]
    [SerializeField]
    CanvasGroup canvasGroup;
    [SerializeField]
    TitleSceneMenuItemView soloMenuItem;
    [SerializeField]
    TitleSceneMenuItemView coopMenuItem;
    [SerializeField]
    TitleSceneMenuItemView quitMenuItem;
    List<TitleSceneMenuItemView> menuItems;

    int selectionIndex;
    Action showGameMenu;
    RectTransform rectTransform;
    InputContext inputContext;

    void Awake () {
        inputContext = Contexts.sharedInstance.input;
        rectTransform = transform as RectTransform;

        // The panel starts invisible, non-interactive and at x=80, to the right of its shown
        // position of -40, ready for Show to slide it in.
        canvasGroup.alpha = 0.0f;
        canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
        rectTransform.anchoredPosition = new Vector2 (80.0f, 0.0f);
    }

    public void Initialize (Action showGameMenu) {
        this.showGameMenu = showGameMenu;
        menuItems = new List<TitleSceneMenuItemView> {
            soloMenuItem,
            coopMenuItem,
            quitMenuItem
        };
        foreach (var item in menuItems) {
            // Hovering an item makes it the selection, found by its index in the list at the time
            // of the event, and plays the selection sound.
            item.OnPointerEnterRelay.AddListener ((_) => {
                selectionIndex = menuItems.IndexOf (item);
                UpdateView ();
                Contexts.sharedInstance.audio.CreateSFX (SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            });
        }
        UpdateView ();

        soloMenuItem.OnMenuItemSubmit.AddListener (soloMenuItem_OnMenuItemSubmit);
        coopMenuItem.OnMenuItemSubmit.AddListener (coopMenuItem_OnMenuItemSubmit);
        quitMenuItem.OnMenuItemSubmit.AddListener (quitMenuItem_OnMenuItemSubmit);
        SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.AddListener (UpdateGameMenuView);

        var _platform = Contexts.sharedInstance.config.platform.value;
        bool _hideQuit = (_platform == Platform.PS4 || _platform == Platform.Switch || _platform == Platform.XboxOne || _platform == Platform.iOS || _platform == Platform.tvOS);
        if ( _hideQuit ) {
            // Quitボタンはゲーム終了の命令を行うが、コンシューマ機ではゲーム終了の命令が不要なので、ボタンを削除する
            quitMenuItem.gameObject.SetActive (false);
            // Without quit the list has two items, so navigation and the clamp in UpdateView stop
            // at coop.
            menuItems.Remove( quitMenuItem );
        }
    }

    public void TearDown () {
        soloMenuItem.OnMenuItemSubmit.RemoveListener (soloMenuItem_OnMenuItemSubmit);
        coopMenuItem.OnMenuItemSubmit.RemoveListener (coopMenuItem_OnMenuItemSubmit);
        quitMenuItem.OnMenuItemSubmit.RemoveListener (quitMenuItem_OnMenuItemSubmit);

        foreach (var item in menuItems) {
            // RemoveAll clears every hover listener on each item, not only the ones added in
            // Initialize.
            item.OnPointerEnterRelay.RemoveAll ();
        }

        SingletonMonoBehaviour<ControllerManager>.Instance.OnControllerCountChanged.RemoveListener (UpdateGameMenuView);
    }

    public void Activate () {
        SingletonMonoBehaviour<ControllerManager>.Instance.StartAssignment ();

        // gameModeMenu が開かれた瞬間に開始しているのでキャンセルする。シーン遷移前にGA管理へ戻す。
        SingletonMonoBehaviour<ControllerManager>.Instance.EndAssignment ();

        foreach (var item in menuItems) {
            item.Activate ();
        }
    }

    public void Deactivate () {
        foreach (var item in menuItems) {
            item.Deactivate ();
        }
    }

    #region IInputHandler

    public bool HandleInput (int playerId, UIInputActions action) {
        // The selected item gets the input first; with no selection (index -1 under touch input)
        // the menu handles it directly.
        bool _handled = selectionIndex >= 0 && menuItems[selectionIndex].HandleInput (playerId, action);
        if (_handled) {
            return true;
        }

        switch (action) {
            case UIInputActions.Up:
                // Up and Down move one step and stop at the ends: with three items, Down from 2
                // stays at 2 and Up from 0 stays at 0. The sound plays even when the index does
                // not change.
                selectionIndex = Mathf.Max (0, selectionIndex - 1);
                UpdateView ();
                Contexts.sharedInstance.audio.CreateSFX (SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                return true;

            case UIInputActions.Down:
                selectionIndex = Mathf.Min (menuItems.Count - 1, selectionIndex + 1);
                UpdateView ();
                Contexts.sharedInstance.audio.CreateSFX (SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                return true;
        }
        return false;
    }

    #endregion

    public void Show () {
        selectionIndex = 0;
        UpdateView ();
        Activate ();
        canvasGroup.blocksRaycasts = canvasGroup.interactable = true;

        canvasGroup.DOKill ();
        // SetUpdate(true) runs these tweens on unscaled time, so they still play while the time
        // scale is zero.
        canvasGroup.DOFade (1.0f, 0.25f).SetUpdate (true);
        rectTransform.DOKill ();
        rectTransform.DOAnchorPosX (-40.0f, 0.25f).SetUpdate (true);
    }

    public void Hide () {
        Deactivate ();
        canvasGroup.blocksRaycasts = canvasGroup.interactable = false;

        canvasGroup.DOKill ();
        canvasGroup.DOFade (0.0f, 0.15f).SetUpdate (true);
        rectTransform.DOKill ();
        rectTransform.DOAnchorPosX (80f, 0.15f).SetUpdate (true);
    }

    public void UpdateView () {
        // With touch (pointer) input the index is -1, so no item is highlighted until the pointer hovers one.
        // Otherwise it is clamped to the current list, e.g. 2 becomes 1 once quit is removed.
        selectionIndex = ( ( inputContext.inputSystemType.value == InputSystemType.Touch ) ? -1 : Mathf.Clamp( selectionIndex, 0, menuItems.Count - 1 ) );
        for (int i = 0; i < menuItems.Count; ++i) {
            menuItems[i].SetSelected (selectionIndex == i);
            menuItems[i].UpdateView ();
        }
        // The co-op item's state is refreshed from the current controller count on every view
        // update, not only when the count changes.
        UpdateGameMenuView (SingletonMonoBehaviour<ControllerManager>.Instance.GetControllerCount ());
    }

    #region TitleMenuView Interface

    void soloMenuItem_OnMenuItemSubmit () {
        Contexts.sharedInstance.gameState.ReplaceGameMode (GameMode.SinglePlayer);
        ShowGameMenu ();
    }

    // ゲーム開始時のコントローラ指定に使用
    void CheckTwoControllers( int playerCount ) {
        Debug.Log( string.Format( "[GA][TitleSceneGameModeMenu][SetPlayerMode] : playerCount={0}", playerCount ) );

        // Only a result of exactly two players starts co-op; any other count leaves the mode and
        // menu as they were.
        if ( playerCount == 2 ) {
            ReInput.players.GetPlayer(1).isPlaying = true;
            Contexts.sharedInstance.gameState.ReplaceGameMode( GameMode.TwoPlayer );
            ShowGameMenu();
        }
    }

    void coopMenuItem_OnMenuItemSubmit () {
        var _checkControllers = true;
        var _platform = Contexts.sharedInstance.config.platform.value;
        // On Switch the controller applet replaces the count check, and its result arrives later
        // in CheckTwoControllers.
        if( _platform == Platform.Switch ) {
            SingletonMonoBehaviour<ControllerSupportApplet>.Instance.ShowApplet( ControllerSupportApplet.ControllerSupportType.TWO_PLAYERS, CheckTwoControllers );
            _checkControllers = false;
        }

        if ( _checkControllers ) {
            if (!IsCoopEnabled ()) {
                // Pushing the None input state blocks menu input while the warning is shown; the
                // dismissal callback pops it again.
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Push, InputState.None);

                SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerWarning (LocalizationHelper.GetControllerWarning (), () => {
                    Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
                });
                return;
            }

            Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Push, InputState.None);

            // On success, player id 1 is marked as playing and two-player mode starts. On failure
            // it is cleared and the mode falls back to single-player without leaving this menu.
            SingletonMonoBehaviour<ControllerManager>.Instance.ShowControllerAssignmentInterface ((success) => {
                var player = ReInput.players.GetPlayer(1);

                if (success) {
                    player.isPlaying = true;
                    Contexts.sharedInstance.gameState.ReplaceGameMode (GameMode.TwoPlayer);
                    ShowGameMenu ();
                } else {
                    player.isPlaying = false;
                    Contexts.sharedInstance.gameState.ReplaceGameMode (GameMode.SinglePlayer);
                }
                UpdateView ();

                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
            });
        }
    }

    #endregion

    void ShowGameMenu () {
        showGameMenu ();
        Contexts.sharedInstance.audio.CreateSFX (SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
    }

    void UpdateGameMenuView (int count) {
        // On Switch co-op stays enabled whatever the count, since the applet handles controller
        // setup. Elsewhere it needs more than one controller, so a count of 1 disables it.
        if (Contexts.sharedInstance.config.platform.value == Platform.Switch) {
            coopMenuItem.SetState (ButtonState.Enabled);
        } else {
            coopMenuItem.SetState (count > 1 ? ButtonState.Enabled : ButtonState.Disabled);
            coopMenuItem.UpdateView ();
        }
    }

    bool IsCoopEnabled () {
        return SingletonMonoBehaviour<ControllerManager>.Instance.GetControllerCount () > 1;
    }

    void quitMenuItem_OnMenuItemSubmit () {
        UnityEngine.Application.Quit ();
    }
}
