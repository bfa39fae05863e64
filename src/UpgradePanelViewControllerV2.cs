/*
 * Drives the merchant upgrade screen. While it is shown, it pauses the game, pushes input states,
 * and routes UI input to an open message or confirmation panel first and otherwise to the upgrade
 * grid. The merchant type decides whether the grid and tab header show armor, weapons or spells.
 * Initialize must run before Show, because it wires the grid to the two detail views and maps
 * their upgrade buttons to Submit actions for players 0 and 1. In two-player mode the second
 * detail view and the player faces appear. Item and spell previews fade this panel out and back in
 * around the shared GUI display.
 */
using System;
using CatQuest;
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpgradePanelViewControllerV2 : MonoBehaviour, IUIInputListener, IGameModeListener
{
	[SerializeField]
	private Canvas canvas;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private UpgradeDetailViewController firstDetailView;

	[SerializeField]
	private UpgradeDetailViewController secondDetailView;

	[SerializeField]
	private UpgradeGridViewController gridViewController;

	[SerializeField]
	private GameObject singlePlayerIconGroup;

	[SerializeField]
	private Image player1Image;

	[SerializeField]
	private Image player2Image;

	[SerializeField]
	private UpgradeTabsViewController tabsViewController;

	[SerializeField]
	public Button exitButton;

	[SerializeField]
	private GoldCounter goldCounter;

	[SerializeField]
	private CanvasGroup sortButtonGroup;

	[SerializeField]
	private MessagePanelViewController messagePanel;

	[SerializeField]
	private ConfirmationPanelViewController confirmationPanel;

	private TabType currentTabType;

	private UpgradePanelType merchant;

	/// <summary>
	/// Collected once in Awake, inactive children included, and refreshed after input and view
	/// changes so each hint matches the current controls.
	/// </summary>
	private ButtonHint[] buttonHints;

	private void Awake()
	{
		canvas.enabled = false;
		canvasGroup.alpha = 0f;
		canvasGroup.interactable = false;
		buttonHints = GetComponentsInChildren<ButtonHint>(true);
		buttonHints_UpdateView();
		// On these console platforms the pointer exit button is hidden, and closing goes through
		// the Cancel or Exit input handled in OnUIInput.
		if (Contexts.sharedInstance.config.platform.value == Platform.Switch || Contexts.sharedInstance.config.platform.value == Platform.XboxOne || Contexts.sharedInstance.config.platform.value == Platform.PS4)
		{
			exitButton.gameObject.SetActive(false);
		}
	}

	public void Initialize()
	{
		gridViewController.Initialize(firstDetailView, secondDetailView);
		// A left click becomes a player-0 UICancel input action, so a mouse exit takes the same
		// path as a controller cancel.
		exitButton.OnPointerClickAsRelay().AddListener(delegate(PointerEventData pointerEventData)
		{
			if (pointerEventData.button == PointerEventData.InputButton.Left)
			{
				Contexts.sharedInstance.input.CreateInputAction(0, RewiredConsts.Action.UICancel);
			}
		});
		goldCounter.Initialize();
		// The first detail view is always active; whether the second is active depends on the game
		// mode and is set in SetPanelType and OnGameMode.
		firstDetailView.isActive = true;
		InitializeDetailViews();
		InitializeMessagePanel();
		InitializeConfirmationPanel();
	}

	private void InitializeDetailViews()
	{
		firstDetailView.Initialize(this);
		firstDetailView.OnUpgradeButtonClick.AddListener(delegate
		{
			Contexts.sharedInstance.input.CreateInputAction(0, InputActionType.Submit);
		});
		secondDetailView.Initialize(this);
		secondDetailView.OnUpgradeButtonClick.AddListener(delegate
		{
			Contexts.sharedInstance.input.CreateInputAction(1, InputActionType.Submit);
		});
	}

	public void TearDown()
	{
		// Removes the exit button listeners added in Initialize.
		exitButton.OnPointerClickAsRelay().RemoveAll(true, true);
		goldCounter.TearDown();
	}

	public void SetUpgradePanelType(UpgradePanelType merchant)
	{
		this.merchant = merchant;
		// Any merchant type not listed here leaves the current tab as it was.
		switch (merchant)
		{
		case UpgradePanelType.ArcaneUniversity:
			SetArcaneUniversityState();
			break;
		case UpgradePanelType.Hottdoggo:
			SetHottdogoState();
			break;
		case UpgradePanelType.KitKat:
			SetKitKatState();
			break;
		}
	}

	public void SetKitKatState()
	{
		SetPanelType(TabType.Armor);
	}

	public void SetHottdogoState()
	{
		SetPanelType(TabType.Weapon);
	}

	public void SetArcaneUniversityState()
	{
		SetPanelType(TabType.Spell);
	}

	private void InitFaces()
	{
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
		{
			secondDetailView.gameObject.SetActive(true);
			player1Image.gameObject.SetActive(true);
			singlePlayerIconGroup.gameObject.SetActive(false);
			Sprite catEquipIcon = Contexts.sharedInstance.gUI.gUIBase.value.catEquipIcon;
			Sprite dogEquipIcon = Contexts.sharedInstance.gUI.gUIBase.value.dogEquipIcon;
			if (Contexts.sharedInstance.gameState.isPlayer1Cat)
			{
				player1Image.sprite = catEquipIcon;
				player2Image.sprite = dogEquipIcon;
			}
			else
			{
				player1Image.sprite = dogEquipIcon;
				player2Image.sprite = catEquipIcon;
			}
		}
		else
		{
			secondDetailView.gameObject.SetActive(false);
			player1Image.gameObject.SetActive(false);
			singlePlayerIconGroup.gameObject.SetActive(true);
		}
	}

	public void Show()
	{
		// Pushes InputState.None at once and InputState.UI only when the fade completes, so input
		// is blocked while the panel fades in. Hide pops these in reverse order: UI at once, then
		// None after its fade.
		Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
		canvas.enabled = true;
		// SetUpdate(true) runs the fade on unscaled time, so it still plays while the game is
		// paused by the command above.
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnStart(delegate
		{
			canvas.enabled = true;
		})
			.OnComplete(delegate
			{
				canvasGroup.interactable = true;
				canvasGroup.blocksRaycasts = true;
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			});
		Contexts.sharedInstance.input.ShowCursor();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryOpenedSFX);
		// Registering here means OnUIInput receives UI input only while the panel is open; Hide
		// removes the listener.
		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
		InitFaces();
		gridViewController.Activate();
		UpdateView();
	}

	public void Hide()
	{
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
		canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			canvas.enabled = false;
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			// The game resumes only after the fade-out finishes, so the closing animation plays
			// while the game is still paused.
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			canvas.enabled = false;
		});
		Contexts.sharedInstance.input.HideCursor();
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.inventoryClosedSFX);
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
		gridViewController.Deactivate();
	}

	void IGameModeListener.OnGameMode(GameStateEntity entity, GameMode value)
	{
		// Keeps the second detail view in step with a game mode change, then refreshes the first
		// view and the hints.
		if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
		{
			secondDetailView.isActive = true;
			secondDetailView.gameObject.SetActive(true);
			secondDetailView.UpdateView();
		}
		else
		{
			secondDetailView.isActive = false;
			secondDetailView.gameObject.SetActive(false);
		}
		firstDetailView.UpdateView();
		UpdateView();
	}

	private void RefreshSecondDetailViewActiveState()
	{
		// Sets only the active flag; showing or hiding the view's object is done in InitFaces and
		// OnGameMode.
		secondDetailView.isActive = (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer);
	}

	private void SetPanelType(TabType type)
	{
		RefreshSecondDetailViewActiveState();
		currentTabType = type;
		tabsViewController.ShowTab(currentTabType);
		gridViewController.SetTabType(currentTabType);
		// Spell lists have no sort options. Setting blocksRaycasts to false is what stops clicks,
		// because a zero alpha alone would leave the buttons clickable.
		if (type == TabType.Spell)
		{
			sortButtonGroup.alpha = 0f;
			sortButtonGroup.blocksRaycasts = false;
		}
		else
		{
			sortButtonGroup.alpha = 1f;
			sortButtonGroup.blocksRaycasts = true;
		}
		UpdateView();
	}

	public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
	{
		// An open message panel takes all input, then an open confirmation panel. Only when
		// neither canvas is enabled does input reach the grid, and Cancel or Exit closes the whole
		// panel only if the grid did not consume the action.
		if (messagePanel.baseCanvas.enabled)
		{
			messagePanel.ProcessInput(playerID, action);
			return;
		}
		if (confirmationPanel.baseCanvas.enabled)
		{
			confirmationPanel.ProcessInput(playerID, action);
			return;
		}
		buttonHints_UpdateView();
		if (gridViewController.HandleInput(playerID, action))
		{
			return;
		}
		switch (action)
		{
		case UIInputActions.Cancel:
			Contexts.sharedInstance.gUI.gUIBase.value.HideUpradePanel();
			break;
		case UIInputActions.Exit:
			Contexts.sharedInstance.gUI.gUIBase.value.HideUpradePanel();
			break;
		}
		UpdateView();
	}

	private void InitializeConfirmationPanel()
	{
		confirmationPanel.Initialize();
	}

	public void ShowConfirmationPanel(string confirmationMessage, Action<bool> callback, int listeningPlayerID = -1)
	{
		confirmationPanel.SetData(confirmationMessage, listeningPlayerID);
		// The caller's callback runs first, then the button sound; a No answer also shows the
		// cursor again before the panel fades out.
		confirmationPanel.AddConfirmationCallback(delegate(bool yes)
		{
			callback(yes);
			Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
			if (!yes)
			{
				Contexts.sharedInstance.input.ShowCursor();
			}
			HideConfirmationPanel();
		}, true);
		Contexts.sharedInstance.input.ShowCursor();
		// Alpha is reset to 0 so the panel always fades in from invisible, and its canvas is
		// enabled only once the tween starts.
		confirmationPanel.baseCanvasGroup.alpha = 0f;
		confirmationPanel.baseCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnStart(delegate
		{
			confirmationPanel.baseCanvas.enabled = true;
		});
		confirmationPanel.Show();
	}

	private void HideConfirmationPanel()
	{
		confirmationPanel.baseCanvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			confirmationPanel.baseCanvas.enabled = false;
		});
	}

	private void InitializeMessagePanel()
	{
		messagePanel.Initialize();
		// Any hide request from the message panel is completed at once by calling its callback,
		// with no extra animation here.
		messagePanel.OnHidePanel.AddListener(delegate(BasePanelViewController _, TweenCallback hidePanelCallback)
		{
			hidePanelCallback();
		});
	}

	public void ShowMessagePanel(string[] messages, Action callback, Sprite image = null)
	{
		messagePanel.SetData(messages, image);
		messagePanel.AddPanelCloseCallback(delegate
		{
			HideMessagePanel();
			callback();
		});
		messagePanel.baseCanvasGroup.alpha = 0f;
		messagePanel.baseCanvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnStart(delegate
		{
			messagePanel.baseCanvas.enabled = true;
		});
		messagePanel.Show();
	}

	private void HideMessagePanel()
	{
		messagePanel.baseCanvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			messagePanel.baseCanvas.enabled = false;
		});
	}

	public void ShowItem(EquipmentItemData data, Action callback)
	{
		// Hides this panel and stops raycasts while the shared GUI shows the item. When that
		// display reports it is done, the panel fades back in, and the caller's callback runs as
		// soon as the fade starts rather than after it ends.
		Contexts.sharedInstance.input.HideCursor();
		canvasGroup.blocksRaycasts = false;
		canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			canvas.enabled = false;
		});
		Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(data, delegate
		{
			canvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnStart(delegate
			{
				canvas.enabled = true;
				canvasGroup.blocksRaycasts = true;
			});
			callback();
		});
	}

	public void ShowSpell(SpellData data, Action callback)
	{
		// Same flow as ShowItem, used for a spell preview.
		Contexts.sharedInstance.input.HideCursor();
		canvasGroup.blocksRaycasts = false;
		canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(delegate
		{
			canvas.enabled = false;
		});
		Contexts.sharedInstance.gUI.gUIBase.value.ShowSpell(data, delegate
		{
			canvasGroup.DOFade(1f, 0.25f).SetUpdate(true).OnStart(delegate
			{
				canvas.enabled = true;
				canvasGroup.blocksRaycasts = true;
			});
			callback();
		});
	}

	private void UpdateView()
	{
		buttonHints_UpdateView();
	}

	private void buttonHints_UpdateView()
	{
		foreach (ButtonHint buttonHint in buttonHints)
		{
			buttonHint.UpdateView();
		}
	}
}
