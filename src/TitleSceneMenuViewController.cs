/*
 * Switches the title screen between the game-mode menu and the game menu, keeping one of them as
 * the active input handler. UI input goes first to the active menu. An unhandled Cancel, or the
 * back button, returns from the game menu to the game-mode menu and hides the back button.
 * Initialize must run before Activate, Show or TearDown: it wires both menus, sets the starting
 * menu and subscribes to input-system changes that refresh all views.
 */
using System;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;

public class TitleSceneMenuViewController : MonoBehaviour, IUIInputListener, IAnyInputSystemTypeListener {
    [SerializeField]
    TitleSceneGameModeMenu gameModeMenu;
    [SerializeField]
    TitleSceneGameMenu gameMenu;
    [SerializeField]
    CanvasGroup backButtonCanvasGroup;
    [SerializeField]
    RectTransform backButtonRectTransform;
    [SerializeField]
    BackButton backButton;

    IInputHandler activeMenu;
    InputContext inputContext;

    public void Initialize (Action<bool> startGame) {
        activeMenu = gameModeMenu;
        gameModeMenu.Initialize (ShowGameMenu);
        gameMenu.Initialize (startGame);

        backButtonCanvasGroup.alpha = 0.0f;
        backButtonRectTransform.anchoredPosition = new Vector2( 100.0f, 40.0f );

        inputContext = Contexts.sharedInstance.input;
        // Calling the listener once by hand applies the current input system type before any
        // change arrives.
        OnAnyInputSystemType (inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener (this);
    }

    public void TearDown () {
        gameModeMenu.TearDown ();
        gameMenu.TearDown ();

        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener (this);
    }

    public void Show () {
        gameModeMenu.Show ();
    }

    public void Activate () {
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener( this );
        backButton.OnMenuItemSubmit.AddListener( backButton_Submit );

        // Only the menu currently in front is activated; the other stays as Hide left it.
        if (activeMenu == gameModeMenu) {
            gameModeMenu.Activate ();
        }
        if (activeMenu == gameMenu) {
            gameMenu.Activate ();
        }
    }

    public void Deactivate () {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener( this );
        backButton.OnMenuItemSubmit.RemoveListener( backButton_Submit );

        if (activeMenu == gameModeMenu) {
            gameModeMenu.Deactivate ();
        }
        if (activeMenu == gameMenu) {
            gameMenu.Deactivate ();
        }
    }

    #region IUIInputListener

    public void OnUIInput (GUIEntity entity, int playerID, UIInputActions action) {
        // Any UI input refreshes the back button first, even input that the active menu then
        // consumes.
        backButton.UpdateView();
        
        bool _handled = activeMenu.HandleInput (playerID, action);
        if (_handled) {
            return;
        }
        
        switch (action) {
        case UIInputActions.Cancel:
            Cancel ();
            break;
        }
    }

    #endregion

    void Cancel () {
        // Cancel does nothing on the game-mode menu, the first screen.
        if (activeMenu == gameMenu) {
            ShowGameModeMenu ();
            Contexts.sharedInstance.audio.CreateSFX (SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        }
    }

    void ShowGameMenu () {
        gameMenu.Show ();
        gameModeMenu.Hide ();
        // activeMenu switches at once while the fades are still running, so input during the
        // transition already reaches the new menu.
        activeMenu = gameMenu;
        ShowBackButton ();
    }

    void ShowGameModeMenu () {
        gameMenu.Hide ();
        gameModeMenu.Show ();
        activeMenu = gameModeMenu;
        HideBackButton ();
    }

    void ShowBackButton () {
        // Enabling the back button goes with a fade in and a slide from x=100 to 0 on unscaled
        // time; HideBackButton reverses both.
        backButton.enabled = true;

		backButtonCanvasGroup.DOKill ();
		backButtonCanvasGroup.DOFade( 1.0F, 0.15F ).SetUpdate( true );
		backButtonRectTransform.DOKill();
		backButtonRectTransform.DOAnchorPosX( 0.0F, 0.2F ).SetUpdate( true );

        backButton.UpdateView ();
    }

    void HideBackButton () {
        backButton.enabled = false;

		backButtonCanvasGroup.DOKill ();
		backButtonCanvasGroup.DOFade( 0.0F, 0.15F ).SetUpdate( true );
		backButtonRectTransform.DOKill();
		backButtonRectTransform.DOAnchorPosX( 100.0F, 0.2F ).SetUpdate( true );

        backButton.UpdateView ();
    }

    void backButton_Submit() {
        this.Cancel();
    }

    void UpdateView() {
        this.gameModeMenu.UpdateView();
        this.gameMenu.UpdateView();
        this.backButton.UpdateView();
    }

    #region IAnyInputSystemTypeListener

    public void OnAnyInputSystemType( InputEntity entity, InputSystemType value ) {
        this.UpdateView();
    }

    #endregion
}
