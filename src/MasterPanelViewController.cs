/*
 * Owns every popup panel and keeps the visible ones in a stack ordered by canvas sorting order, so
 * the newest panel draws above the rest and alone receives UI input. Each ShowX method pushes its
 * panel, which sets its sorting order, fades it in and can fade the panels beneath it, and then
 * calls the panel's Show. Panels report their own hiding through OnHidePanel, which Initialize
 * wires to PopPanel; popping removes the panel, fades it out, disables its canvas and restores
 * lower panels. TearDown undoes that wiring and clears the stack. A separate timed sequence runs
 * game over behind a full-screen black mask.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Master Panel View Controller.
/// </summary>
public class MasterPanelViewController : MonoBehaviour, IUIInputInterface, ILevelListener
{
	// Editor fields.
	public DialogPanelViewController dialog;
	public GameOverPanelViewController gameOver;
	public BlackMaskViewController blackMask;
	public LevelUpPanelViewController levelUp;
	public CaveTitlePanelViewController caveTitle;
	public QuestTitlePanelViewController questTitle;
	public MessagePanelViewController message;
	public ItemPanelViewController item;
	public ConfirmationPanelViewController confirmation;
	public QuestCompletePanelViewController questComplete;
	public FullScreenDialogPanelViewController fullscreenDialog;
	public InstructionPanelViewController instruction;
	public SavingPanelViewController saving;

	/// <summary>
	/// Default fade time for pushes and pops, used unless a panel sets ownFadeTime.
	/// </summary>
	public float panelFadeTime;

	// variables
	private System.Collections.Generic.List<BasePanelViewController> panelStack = new System.Collections.Generic.List<BasePanelViewController>();
	/// <summary>
	/// True while StartGameOverSequence's timeline runs; its last step clears it.
	/// </summary>
	private bool isGameOverSequence = false;
	private InputState? preStackInputState = null;
	private Sequence gameOverSequence;
	private static TweenCallback mv;
	/// <summary>
	/// Reused left-button event for the locked-cursor click path in Update, built once from the
	/// event system current at construction.
	/// </summary>
	private PointerEventData clickEventData = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left};

	// Public methods.

	/// <summary>
	/// Initialize the panels.
	/// </summary>
	public void Initialize()
	{
		// Every panel's hide event runs PopPanel, so hiding a panel by any route also takes it off
		// the stack.
		dialog.OnHidePanel.AddListener(PopPanel);
		gameOver.OnHidePanel.AddListener(PopPanel);
		levelUp.OnHidePanel.AddListener(PopPanel);
		caveTitle.OnHidePanel.AddListener(PopPanel);
		questTitle.OnHidePanel.AddListener(PopPanel);
		message.OnHidePanel.AddListener(PopPanel);
		item.OnHidePanel.AddListener(PopPanel);
		confirmation.OnHidePanel.AddListener(PopPanel);
		questComplete.OnHidePanel.AddListener(PopPanel);
		fullscreenDialog.OnHidePanel.AddListener(PopPanel);
		instruction.OnHidePanel.AddListener(PopPanel);
		saving.OnHidePanel.AddListener(PopPanel);
		
		// Only these four panels get an Initialize call here.
		dialog.Initialize();
		message.Initialize();
		item.Initialize();
		confirmation.Initialize();

		isGameOverSequence = false;
		gameOverSequence = null;
	}

	public void StartGameOverSequence(System.Action callback)
	{
		// Timeline: the game-over panel appears at once, the mask fades in from 3 s to 4.5 s, then
		// the panel hides and callback runs, the game state resets at 5 s, and the mask fades out
		// until 6 s before being deactivated.
		isGameOverSequence = true;
		ShowGameOver();
		blackMask.gameObject.SetActive(true);
		var maskImage = blackMask.image;
		var col = maskImage.color;
		// The mask starts fully transparent and DOKill stops any earlier fade on it, so the
		// fade-in always begins from invisible.
		col.a = 0.0f;
		maskImage.color = col;
		maskImage.DOKill();
		gameOverSequence =
		DOTween.Sequence()
		.AppendInterval(3)
		.Append(maskImage.DOFade(1, 1.5f).SetEase(Ease.InCubic))
		.AppendCallback(
			() =>
			{
				HideGameOver();
				callback();
			})
		.AppendInterval(0.5f)
        .AppendCallback(
			() =>
			{
				GameStateContext gameState = Contexts.sharedInstance.gameState;
				gameState.ResetGameState();
			})
        .Append(maskImage.DOFade(0, 1.0f))
		.AppendCallback(
			() =>
			{
				blackMask.gameObject.SetActive(false);
				isGameOverSequence = false;
				gameOverSequence = null;
			});
	}

	[Sirenix.OdinInspector.Button]
	public void ShowGameOver()
	{
		// Unlike the other panels, game over is shown before it is pushed and is pushed with
		// blocksRaycasts set.
		gameOver.Show();
		PushPanel(gameOver, null, false, true);
	}

	[Sirenix.OdinInspector.Button]
	public void HideGameOver()
	{
		gameOver.Hide();
	}

	[Sirenix.OdinInspector.Button]
	public void ShowCaveTitle()
	{
		PushPanel(caveTitle, null, false, false);
		caveTitle.Show();
	}

	public void HideCaveTitle()
	{
		caveTitle.Hide();
	}

	[Sirenix.OdinInspector.Button]
	public void ShowQuestTitle()
	{
		// Named onComplete followed by a positional false: interactable is false during the fade,
		// and blocksRaycasts keeps its default true.
		PushPanel(questTitle, onComplete: null, false);
		questTitle.Show();
	}

	/// <summary>
	/// Show the panel.
	/// </summary>
	public void ShowDialog()
	{
		PushPanel(dialog, onComplete: null, false);
		dialog.Show();
	}

	public void ShowMessagePanel()
	{
		PushPanel(message, onComplete: null, false);
		message.Show();
	}

	public void HideMessagePanel()
	{
		message.Hide();
	}

	public void ShowItemPanel()
	{
		PushPanel(item, onComplete: null, false);
		item.Show();
	}

	public void ShowConfirmationPanel()
	{
		PushPanel(confirmation, onComplete: null, false);
		confirmation.Show();
	}

	public void ShowQuestCompletePanel()
	{
		PushPanel(questComplete, onComplete: null, false);
		questComplete.Show();
	}

	public void ShowFullscreenDialogPanel()
	{
		PushPanel(fullscreenDialog, onComplete: null, false);
		fullscreenDialog.Show();
	}

	public void ShowInstructionPanel()
	{
		PushPanel(instruction, onComplete: null, false);
		instruction.Show();
	}

	public void HideInstructionPanel()
	{
		instruction.Hide();
	}

    public void ShowLoadingPanel()
	{
		PushPanel(saving, onComplete: null, false);
		saving.Show();
	}
	
	public void ProcessInput(int playerID, UIInputActions action)
	{
		// only input to the upper most panel
		if (panelStack.Count > 0)
		{
			// Only the top of the stack receives input; with no panel pushed, input is dropped.
			panelStack[panelStack.Count - 1].ProcessInput(playerID, action);
		}
	}

	public void OnLevel(GameStateEntity entity, int value)
	{
		// The new level is stored on the panel before its Show formats it.
		levelUp.level = value;
		PushPanel(levelUp, onComplete: null, false);
		levelUp.Show();
	}

	// Private methods.

	#region Pushing and popping panels
	/// <summary>
	/// Pushes the panel on screen, which will automatically set its sorting order
	/// </summary>
	/// <param name="panel">Panel.</param>
	/// <param name="transitionTime">Transition time.</param>
	private void PushPanel(BasePanelViewController panel, float transitionTime, TweenCallback onComplete, bool interactable, bool blocksRaycasts)
	{
		// Pushing a panel already in the stack does nothing, so repeated Show calls keep one entry
		// and its sorting order.
		if (panelStack.Contains(panel))
		{
			return;
		}

		// Sorting order rises by 10 per layer: the first panel gets 10, a panel pushed onto it 20,
		// and so on.
		if (panelStack.Count == 0)
		{
			panel.baseCanvas.sortingOrder = 10;
		}
		else
		{
			panel.baseCanvas.sortingOrder = panelStack[panelStack.Count - 1].baseCanvas.sortingOrder + 10;
		}

		panelStack.Add(panel);

		var blackMaskCanvas = blackMask.GetComponent<Canvas>();
		// The black mask stays 200 above the newest panel, e.g. at 220 when the top panel is at
		// 20.
		blackMaskCanvas.sortingOrder = panel.baseCanvas.sortingOrder + 200;

		CanvasGroup group = panel.baseCanvasGroup;
		group.DOKill();
		group.alpha = 0;
		// interactable only holds during the fade; the panel becomes interactable once fully shown
		// either way.
		group.interactable = interactable;
		group.blocksRaycasts = blocksRaycasts;
		panel.baseCanvas.DOKill();
		if (transitionTime > 0)
		{
			group.DOFade(1, transitionTime).SetUpdate(true).OnComplete(
				() =>
				{
					group.interactable = true;
					if (onComplete != null)
						onComplete();
				});
		}
		else
		{
			group.alpha = 1;
			group.interactable = true;
			if (onComplete != null)
				onComplete();
		}

		if (panel.hideAllPanelsWhenShowing)
		{
			// Offset 1 leaves the new top panel visible and fades every panel under it to 0 over
			// half a second.
			FadePanelsBeneathTop(0f, .5f, 1);
		}
	}

	private void PopPanel(BasePanelViewController panel, float transitionTime, TweenCallback onComplete = null)
	{
		// toggle interactable off
		if (!panelStack.Remove(panel))
		{
			return;
		}

		CanvasGroup group = panel.baseCanvasGroup;
		group.DOKill();
		group.interactable = false;
		group.blocksRaycasts = false;
		// DOKill(true) completes pending canvas tweens; the canvas is disabled only after the fade
		// so it stays drawn while fading out.
		panel.baseCanvas.DOKill(true);
		if (transitionTime > 0)
		{
			group.DOFade(0, transitionTime).SetUpdate(true).OnComplete(
				() =>
				{
					panel.baseCanvas.enabled = false;
					if (onComplete != null)
						onComplete();
				});
		}
		else
		{
			group.alpha = 0;
			panel.baseCanvas.enabled = false;
			if (onComplete != null)
				onComplete();
		}
		if (panel.hideAllPanelsWhenShowing)
		{
			// Offset 0 restores every remaining panel to full alpha, since the popped one is
			// already out of the stack.
			FadePanelsBeneathTop(1f, .5f, 0);
		}
	}

	private void PushPanel(BasePanelViewController panel, TweenCallback onComplete = null, bool interactable = false, bool blocksRaycasts = true)
	{
		// Uses the panel's own fadeTime when ownFadeTime is set, otherwise panelFadeTime.
		float fadeTime = panel.ownFadeTime ? panel.fadeTime : panelFadeTime;
		PushPanel(panel, fadeTime, onComplete, interactable, blocksRaycasts);
	}

	private void PopPanel(BasePanelViewController panel, TweenCallback onComplete = null)
	{
		float fadeTime = panel.ownFadeTime ? panel.fadeTime : panelFadeTime;
		PopPanel(panel, fadeTime, onComplete);
	}

	public void TearDown()
	{
		// Reverses Initialize's listeners, then disables the canvases listed below without fades
		// and empties the stack.
		dialog.OnHidePanel.RemoveListener(PopPanel);
		gameOver.OnHidePanel.RemoveListener(PopPanel);
		levelUp.OnHidePanel.RemoveListener(PopPanel);
		caveTitle.OnHidePanel.RemoveListener(PopPanel);
		questTitle.OnHidePanel.RemoveListener(PopPanel);
		message.OnHidePanel.RemoveListener(PopPanel);
		item.OnHidePanel.RemoveListener(PopPanel);
		confirmation.OnHidePanel.RemoveListener(PopPanel);
		questComplete.OnHidePanel.RemoveListener(PopPanel);
		fullscreenDialog.OnHidePanel.RemoveListener(PopPanel);
		instruction.OnHidePanel.RemoveListener(PopPanel);
		saving.OnHidePanel.RemoveListener(PopPanel);

		gameOver.baseCanvas.enabled = false;
		levelUp.baseCanvas.enabled = false;
		caveTitle.baseCanvas.enabled = false;
		questTitle.baseCanvas.enabled = false;
		message.baseCanvas.enabled = false;
		item.baseCanvas.enabled = false;
		confirmation.baseCanvas.enabled = false;
		questComplete.baseCanvas.enabled = false;
		fullscreenDialog.baseCanvas.enabled = false;
		instruction.baseCanvas.enabled = false;
		saving.baseCanvas.enabled = false;

		panelStack.Clear();
		confirmation.Teardown();
	}

	public void FadePanelsBeneathTop(float alpha, float fadeDuration, int offsetFromTopPanel)
	{
		if (panelStack.Count < 1) return;
		// Fades stack entries from index 0 up to Count minus the offset, exclusive; with three
		// panels and offset 1 that is indices 0 and 1. DOKill(true) first completes any fade still
		// running on each.
		for (int i = 0, j = panelStack.Count - offsetFromTopPanel; i < j; i++)
		{
			panelStack[i].baseCanvasGroup.DOKill(true);
			panelStack[i].baseCanvasGroup.DOFade(alpha, fadeDuration).SetUpdate(true);
		}
	}
	#endregion

	private void Update()
	{
		// With the cursor locked, a left mouse press is sent as a click to the top panel when it
		// implements IPointerClickHandler, as ItemPanelViewController does.
		if (Cursor.lockState == CursorLockMode.Locked)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (panelStack.Count > 0)
				{
					var clickHandler = panelStack[panelStack.Count - 1] as IPointerClickHandler;
					if (clickHandler != null)
					{
						clickHandler.OnPointerClick(clickEventData);
					}
				}
			}
		}
	}
}
