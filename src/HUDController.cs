/*
 * Runs the in-game HUD for two game entities, stored as cat and dog from player IDs 0 and 1 at
 * Initialize. It decides which world panel, or the AI health bar, listens to which entity, and
 * sets portraits, panel visibility per game mode, touch-only controls and the inventory button.
 * Initialize must run first: it caches the canvas groups and subscribes this object to player ID,
 * game mode and input type changes, which TearDown undoes. When the entity holding ID 0 changes,
 * OnPlayerId rebinds the panels and raises swapOccurred. OnGameMode moves the other entity between
 * player2WorldPanel and aiHPBar. RefreshDisplay republishes health and mana so newly bound
 * listeners draw current values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Entitas.Unity;
using Rewired;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;

public class HUDController : MonoBehaviour, IGameModeListener, IPlayerIdListener, IAnyInputSystemTypeListener
{
    #region Player Display
    [BoxGroup("PlayerDisplay")]
    public PlayerWorldPanel player1WorldPanel;

    [BoxGroup("PlayerDisplay")]
    public PlayerWorldPanel player2WorldPanel;

    [BoxGroup("PlayerDisplay")]
    public FillBar aiHPBar;

    [SerializeField] private HUDQuestHintViewController questHintViewController;

    [BoxGroup("PlayerDisplay")]
    public Sprite player1Face;

    [BoxGroup("PlayerDisplay")]
    public Sprite player2Face;

    [BoxGroup("PlayerDisplay")]
    public Image playerAIFace;
    #endregion

    #region Mobile HUD
    [BoxGroup("Mobile HUD")]
    public UIButtonViewController mobileSwapButton;

    [BoxGroup("Mobile HUD")]
    public SkillUI skillUI;

    [BoxGroup("Mobile HUD")]
    public float swapDelay;
    #endregion

    public bool player1IsCat;

    /// <summary>
    /// cat and dog stay the same entities after their player IDs swap. previous is whichever of
    /// them held ID 0 at the last handled change.
    /// </summary>
    private GameEntity cat;
    private GameEntity dog;
    private GameEntity previous;

    private GameMode mode;

    /// <summary>
    /// True while the touch listeners are attached; it stops them from being added or removed
    /// twice.
    /// </summary>
    private bool touchSetUp;

    /// <summary>
    /// Raised after the panels are rebound for a swap. SkillUI's handler is attached only while
    /// touch is set up.
    /// </summary>
    public Action swapOccurred;

    private CanvasGroup aiHpCanvasGroup;
    private CanvasGroup player2WorldPanelCanvasGroup;

    [SerializeField] private RectTransform topLeftGroup;
    [SerializeField] private RectTransform topRightGroup;

    public float hpDisplayFadeDuration;

    public CanvasGroup canvasGroup;

    public Button inventoryButton;

    #region Button Hint
    [BoxGroup("Button Hint")]
    public HUDButtonHintViewController player1Hint;

    [BoxGroup("Button Hint")]
    public HUDButtonHintViewController player2Hint;
    #endregion

    public void Initialize()
    {
        // Both objects need a CanvasGroup, because SetVisiblePlayerPanels fades through these.
        aiHpCanvasGroup = aiHPBar.GetComponent<CanvasGroup>();
        player2WorldPanelCanvasGroup = player2WorldPanel.GetComponent<CanvasGroup>();

        cat = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        cat.AddPlayerIdListener(this);

        dog = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        dog.AddPlayerIdListener(this);

        // Matches the entity holding ID 0 now, so OnPlayerId acts only once ID 0 moves to the
        // other entity.
        previous = cat;

        Contexts.sharedInstance.gameState.gameModeEntity.AddGameModeListener(this);
        mode = Contexts.sharedInstance.gameState.gameMode.value;

        player1WorldPanel.Initialize();
        player2WorldPanel.Initialize();

        player1WorldPanel.RegisterPlayerListeners(cat);

        // In single-player the second entity's health drives the AI bar. In two-player it gets the
        // full second panel instead.
        if(mode == GameMode.SinglePlayer)
        {
            dog.AddHealthListener(aiHPBar);
        }
        else if(mode == GameMode.TwoPlayer)
        {
            player2WorldPanel.RegisterPlayerListeners(dog);
        }

        SetPortraits();
        SetVisiblePlayerPanels();

        questHintViewController.Initialize();

        InputContext inputContext = Contexts.sharedInstance.input;
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        InputSystemType inputSystemType = inputContext.inputSystemType.value;

        // Touch setup happens here and in OnAnyInputSystemType. Here the skill UI is always shown,
        // while the listener shows it only when at least one spell is attained.
        if (inputSystemType == InputSystemType.Touch)
        {
            mobileSwapButton.AddButtonPressed(OnSwapButtonPressed);

            skillUI.gameObject.SetActive(true);
            touchSetUp = true;
            skillUI.updateRingPosition = true;
            skillUI.Initialize();

            swapOccurred += skillUI.OnSwapOccurred;

            skillUI.onSkillUIClose.AddListener(RevertPlayer1PanelOrder);
            skillUI.onSkillUIOpen.AddListener(PlacePlayer1PanelAboveSkillUI);
        }
        else
        {
            skillUI.gameObject.SetActive(false);
        }

        inventoryButton
            .OnPointerClickAsRelay()
            .AddListener(OnInventoryButtonPressed);

		// Small devices keep the inventory button at full size, and others shrink it to 80
		// percent.
		if(Contexts.sharedInstance.gUI.gUIBase.value.isSmallDevice)
		{
			inventoryButton.transform.localScale = Vector3.one;
		}
		else
		{
            inventoryButton.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}

        inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView();
    }

    public void OnGameMode(GameStateEntity entity, GameMode mode)
    {
        // Repeated notices for the same mode return early, so listeners are not added twice.
        if (this.mode == mode)
            return;

        this.mode = mode;

        SetPortraits();
        SetVisiblePlayerPanels();

        // This is the entity not shown in the player-one panel. If player 1 is the cat, switching
        // to single-player moves the dog's listeners off player2WorldPanel and onto the AI bar.
        GameEntity unregisterEntity = Contexts.sharedInstance.gameState.isPlayer1Cat ? dog : cat;
        if(mode == GameMode.SinglePlayer)
        {
            player2WorldPanel.UnregisterPlayerListeners(unregisterEntity);
            unregisterEntity.AddHealthListener(aiHPBar);
        }
        else
        {
            player2WorldPanel.RegisterPlayerListeners(unregisterEntity);
            unregisterEntity.RemoveHealthListener(aiHPBar);
        }

        // Rebinding alone draws nothing until values change, so current values are pushed again.
        RefreshDisplay();
    }

    public void SetVisiblePlayerPanels()
    {
        // Each fade kills earlier tweens first. Otherwise an older fade-out's OnComplete could
        // deactivate an object that a newer fade is bringing back.
        if (mode == GameMode.SinglePlayer)
        {
            playerAIFace.DOKill();
            // The object is activated before fading in, because an earlier fade-out may have
            // deactivated it.
            playerAIFace.gameObject.SetActive(true);
            playerAIFace.DOFade(1f, hpDisplayFadeDuration);

            aiHpCanvasGroup.DOKill();
            aiHPBar.gameObject.SetActive(true);
            aiHpCanvasGroup.DOFade(1f, hpDisplayFadeDuration);

            player2WorldPanelCanvasGroup.DOKill();
            player2WorldPanelCanvasGroup.DOFade(0f, hpDisplayFadeDuration)
                .OnComplete(() => { player2WorldPanel.gameObject.SetActive(false); });
        }
        else if (mode == GameMode.TwoPlayer)
        {
            playerAIFace.DOKill();
            playerAIFace.DOFade(0f, hpDisplayFadeDuration)
                .OnComplete(() => { playerAIFace.gameObject.SetActive(false); });

            aiHpCanvasGroup.DOKill();
            aiHpCanvasGroup.DOFade(0f, hpDisplayFadeDuration)
                .OnComplete(() => { aiHPBar.gameObject.SetActive(false); });

            player2WorldPanelCanvasGroup.DOKill();
            player2WorldPanel.gameObject.SetActive(true);
            player2WorldPanelCanvasGroup.DOFade(1f, hpDisplayFadeDuration);
        }
    }

    public void OnPlayerId(GameEntity entity, int value)
    {
        // After game over, swaps no longer rebind the HUD.
        if (Contexts.sharedInstance.gameState.gameOver.value) return;

        GameEntity currentScreenCharacter = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

		// Both entities notify on a player ID change. Comparing with previous makes the rebinding
		// run once per change of the ID-0 entity, not once per notification.
		if (previous != currentScreenCharacter)
		{
			// The AI bar then snaps on its next update instead of animating from the other
			// entity's value. UpdateFill turns animation back on afterwards.
			aiHPBar.animateFilling = false;

			// If player 1 is no longer the cat, the dog is now player one, so it moves to the main
			// panel and the cat takes the second slot.
			if (!Contexts.sharedInstance.gameState.isPlayer1Cat)
			{
				player1WorldPanel.UnregisterPlayerListeners(cat);
				player1WorldPanel.RegisterPlayerListeners(dog);

                if (mode == GameMode.SinglePlayer)
                {
                    dog.RemoveHealthListener(aiHPBar);
                    cat.AddHealthListener(aiHPBar);
                }
                else if (mode == GameMode.TwoPlayer)
                {
                    player2WorldPanel.UnregisterPlayerListeners(dog);
                    player2WorldPanel.RegisterPlayerListeners(cat);
                }
			}
			else
			{
				player1WorldPanel.UnregisterPlayerListeners(dog);
				player1WorldPanel.RegisterPlayerListeners(cat);

                if (mode == GameMode.SinglePlayer)
                {
                    cat.RemoveHealthListener(aiHPBar);
                    dog.AddHealthListener(aiHPBar);
                }
                else if (mode == GameMode.TwoPlayer)
                {
                    player2WorldPanel.UnregisterPlayerListeners(cat);
                    player2WorldPanel.RegisterPlayerListeners(dog);
                }
			}

			previous = currentScreenCharacter;

            // Swaps the portraits of the displayed players
            SetPortraits();
            RefreshDisplay();

            // The delegate is null when no handler is attached.
            if (swapOccurred != null)
            {
                swapOccurred();
            }
        }
	}

    void RefreshDisplay()
    {
        // Replacing a component with its own value fires the listeners again, so panels and bars
        // redraw for their new entities.
        cat.ReplaceHealth(cat.health.value);
		cat.ReplaceMana(cat.mana.value);

        dog.ReplaceHealth(dog.health.value);
        dog.ReplaceMana(dog.mana.value);
        
        inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView();
    }

    void SetPortraits()
    {
        // The local player2Face hides the field of the same name and holds the portrait of whoever
        // is not player one: player2Face when player 1 is the cat, player1Face otherwise.
        Sprite player2Face = null;
        if (Contexts.sharedInstance.gameState.isPlayer1Cat)
        {
            player1WorldPanel.face.sprite = player1Face;
            player2Face = this.player2Face;
        }
        else
        {
            player1WorldPanel.face.sprite = this.player2Face;
            player2Face = player1Face;
        }

        if (mode == GameMode.SinglePlayer)
        {
            playerAIFace.sprite = player2Face;
        }
        else if (mode == GameMode.TwoPlayer)
        {
            player2WorldPanel.face.sprite = player2Face;
        }
	}

	public void ShowQuestHint(string text, bool isMainQuest)
	{
        questHintViewController.SetData(text, isMainQuest);
        questHintViewController.Show();
	}

	public void HideQuestHint()
	{
		questHintViewController.Hide();
	}

    public void TearDown()
    {
        InputContext inputContext = Contexts.sharedInstance.input;
        InputSystemType inputSystemType = inputContext.inputSystemType.value;

        // The touch teardown runs only if the input type at this moment is Touch.
        if (inputSystemType == InputSystemType.Touch)
        {
            skillUI.TearDown();
            touchSetUp = false;
            swapOccurred -= skillUI.OnSwapOccurred;

            skillUI.onSkillUIClose.RemoveListener(RevertPlayer1PanelOrder);
            skillUI.onSkillUIOpen.RemoveListener(PlacePlayer1PanelAboveSkillUI);
        }

        inventoryButton
            .OnPointerClickAsRelay()
            .RemoveListener(OnInventoryButtonPressed);

        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);

        cat.RemovePlayerIdListener(this);
        dog.RemovePlayerIdListener(this);
        Contexts.sharedInstance.gameState.gameModeEntity.RemoveGameModeListener(this);

        // The same choice of entities as in OnGameMode picks which listeners to remove.
        bool isPlayer1Cat = Contexts.sharedInstance.gameState.isPlayer1Cat;
        GameEntity player1Entity = isPlayer1Cat ? cat : dog;
        GameEntity otherEntity = isPlayer1Cat ? dog : cat;
        player1WorldPanel.UnregisterPlayerListeners(player1Entity);
        if (mode == GameMode.SinglePlayer)
        {
            otherEntity.RemoveHealthListener(aiHPBar);
        }
        else if (mode == GameMode.TwoPlayer)
        {
            player2WorldPanel.UnregisterPlayerListeners(otherEntity);
        }
    }

    private void OnSwapButtonPressed()
    {
        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        // The swap command is scheduled 0.25 seconds after the time service's current time.
        playerEntity.ReplaceSwapPlayerCommand(Contexts.sharedInstance.framework.timeService.value.time + 0.25f);

        // Ring position updates pause for swapDelay seconds, then a DOTween sequence callback
        // turns them back on.
        skillUI.updateRingPosition = false;
        DOTween.Sequence()
               .AppendInterval(swapDelay)
               .AppendCallback(() => skillUI.updateRingPosition = true);
    }

    public void SetHUDVisibility(bool show, float duration)
    {
        inventoryButton.GetComponentInChildren<ButtonHint>(true).UpdateView();
        canvasGroup.DOKill();
		// SetUpdate(true) runs the fade on unscaled time, so it works while the game is paused.
		// The start waits two unscaled frame deltas. blocksRaycasts changes at once, so a hiding
		// HUD stops taking clicks before its fade ends.
		canvasGroup.DOFade(show ? 1f : 0f, duration).SetDelay(Time.unscaledDeltaTime * 2f).SetUpdate(true);
		canvasGroup.blocksRaycasts = show;
    }

    private void OnInventoryButtonPressed(PointerEventData eventData)
    {
        // Only the left button calls ToggleInventory with the Map tab.
        if(eventData.button == PointerEventData.InputButton.Left)            
        { 
            Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(InventoryTabType.Map);
        }
    }

    private void PlacePlayer1PanelAboveSkillUI()
    {
        // While the skill UI is open, the player-one panel draws one sorting order above its
        // canvas. On close it goes back to 0.
        player1WorldPanel.canvas.sortingOrder = skillUI.canvas.sortingOrder + 1;
    }

    private void RevertPlayer1PanelOrder()
    {
        player1WorldPanel.canvas.sortingOrder = 0;
    }

    void IAnyInputSystemTypeListener.OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        if(value == InputSystemType.Touch)
        {
            // When touch setup already ran, running it again would duplicate
            // listeners.
            if (touchSetUp)
            {
                return;
            }

            mobileSwapButton.AddButtonPressed(OnSwapButtonPressed);

            // Here the skill UI is shown only once at least one spell has been attained.
            skillUI.gameObject.SetActive(Contexts.sharedInstance.gameState.spellsAttainedList.value.Count > 0);
            touchSetUp = true;
            skillUI.updateRingPosition = true;
            skillUI.Initialize();

            swapOccurred += skillUI.OnSwapOccurred;

            skillUI.onSkillUIClose.AddListener(RevertPlayer1PanelOrder);
            skillUI.onSkillUIOpen.AddListener(PlacePlayer1PanelAboveSkillUI);
        }
        else
        {
            // When touch setup is not in place, there is nothing to undo.
            if(touchSetUp == false)
            {
                return;
            }

            skillUI.gameObject.SetActive(false);

            skillUI.TearDown();
            touchSetUp = false;

            swapOccurred -= skillUI.OnSwapOccurred;

            skillUI.onSkillUIClose.RemoveListener(RevertPlayer1PanelOrder);
            skillUI.onSkillUIOpen.RemoveListener(PlacePlayer1PanelAboveSkillUI);
        }
	}
}
