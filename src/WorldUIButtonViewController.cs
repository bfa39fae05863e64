/*
 * A pooled prompt button that tracks a world position on the canvas and lets player 0 interact by
 * clicking. Events are wired once when the instance is created. Each checkout or return enables or
 * disables the component and animator and subscribes to or unsubscribes from input-state changes.
 * The button is visible and clickable only in world input. Each frame it marks itself disabled
 * when game state flags block interaction or a required key is missing. HideAndDestroy plays the
 * hide animation, and the handler's hide event then calls Destroy.
 */
using DG.Tweening;
using Gardaro.Core;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WorldUIButtonViewController : PoolableMonoBehaviour, IInputStateListener
{
	public enum ButtonIcon
	{
		Cave,
		SaveStone,
		Chest,
		Inspect
	}

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private Image icon;

	[SerializeField]
	private Button button;

	[SerializeField]
	private TextMeshProUGUI text;

	[SerializeField]
	private WorldUIAnimationEventHandler handler;

	[SerializeField]
	private Image cannotEnter;

	[SerializeField]
	private Sprite caveIconSprite;

	[SerializeField]
	private Sprite saveStoneIconSprite;

	[SerializeField]
	private Sprite chestIconSprite;

	[SerializeField]
	private Sprite inspectIconSprite;

	[SerializeField]
	private Sprite disabledSprite;

	[SerializeField]
	private Sprite noKeySprite;

	/// <summary>
	/// Set by HideAndDestroy so that Update stops changing the animator state while the hide
	/// animation plays; cleared again on each checkout.
	/// </summary>
	private bool isToBeDestroyed;

	/// <summary>
	/// A world-space point, converted to canvas space in LateUpdate every frame.
	/// </summary>
	public Vector3 position;

	[SerializeField]
	private float offsetY;

	/// <summary>
	/// Null means no key is needed.
	/// </summary>
	private CatQuest.Data.KeyID keyID;

	private static int appearHash = Animator.StringToHash("Appear");

	private static int hideHash = Animator.StringToHash("Disappear");

	private static int pressHash = Animator.StringToHash("Press");

	[SerializeField]
	private ButtonHint buttonHint;

	public void ShowText(string text)
	{
		this.text.enabled = true;
		this.text.SetText(text);
	}

	public void HideText()
	{
		text.enabled = false;
	}

	public void SetIcon(ButtonIcon icon)
	{
		switch (icon)
		{
		case ButtonIcon.Cave:
			this.icon.sprite = caveIconSprite;
			break;
		case ButtonIcon.SaveStone:
			this.icon.sprite = saveStoneIconSprite;
			break;
		case ButtonIcon.Chest:
			this.icon.sprite = chestIconSprite;
			break;
		case ButtonIcon.Inspect:
			this.icon.sprite = inspectIconSprite;
			break;
		default:
			this.icon.sprite = caveIconSprite;
			break;
		}
		// Resizes the image to the new sprite's pixel size, so icons of different sizes display at
		// their own size.
		this.icon.SetNativeSize();
	}

	protected internal override void OnCreateInstance()
	{
		// A freshly created instance stays idle until it is taken from the pool.
		base.enabled = false;
		animator.enabled = false;
		isToBeDestroyed = false;
		handler.OnShow += Handler_OnShow;
		handler.OnHide += Handler_OnHide;
		button.onClick.AddListener(OnClick);
	}

	protected internal override void OnGetInstance()
	{
		base.enabled = true;
		animator.enabled = true;
		isToBeDestroyed = false;
		InputState value = Contexts.sharedInstance.input.inputState.value;
		// The starting alpha is set without a tween, so a button checked out outside world input
		// starts hidden.
		canvasGroup.alpha = ((value == InputState.World) ? 1 : 0);
		Contexts.sharedInstance.input.inputStateEntity.AddInputStateListener(this);
		bool isWorld = value == InputState.World;
		canvasGroup.interactable = isWorld;
		canvasGroup.blocksRaycasts = isWorld;
	}

	protected internal override void OnReturnInstance()
	{
		base.enabled = false;
		animator.enabled = false;
		Contexts.sharedInstance.input.inputStateEntity.RemoveInputStateListener(this);
	}

	private void OnClick()
	{
		PlayPressAnimation();
		GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		// A click always issues an interact command for player 0, stamped with the current time.
		player.AddInteractCommand(Time.time);
	}

	[Button]
	[DisableInEditorMode]
	public void PlayShowAnimation()
	{
		animator.Play(appearHash);
	}

	[Button]
	[DisableInEditorMode]
	public void PlayHideAnimation()
	{
		animator.Play(hideHash);
	}

	[Button]
	[DisableInEditorMode]
	public void PlayPressAnimation()
	{
		animator.Play(pressHash);
	}

	public void Show()
	{
		PlayShowAnimation();
	}

	public void HideAndDestroy()
	{
		isToBeDestroyed = true;
		PlayHideAnimation();
	}

	public void SetKey(CatQuest.Data.KeyID key)
	{
		keyID = key;
	}

	private void Update()
	{
		if (isToBeDestroyed)
		{
			return;
		}
		buttonHint.UpdateView();
		// With no key set, the button counts as having the key.
		bool hasKey = keyID == null || Contexts.sharedInstance.gameState.PlayerHasKey(keyID);
		if (!hasKey)
		{
			cannotEnter.sprite = noKeySprite;
		}
		else
		{
			cannotEnter.sprite = disabledSprite;
		}
		bool isDisabled = Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.CannotInteract) || Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.TriggersOff) || !hasKey;
		animator.SetBool("IsDisabled", isDisabled);
		// The animator's Blend parameter is 1 when disabled and 0 otherwise.
		animator.SetFloat("Blend", isDisabled ? 1 : 0);
	}

	private void LateUpdate()
	{
		// Runs after every Update call this frame, so the position reflects this frame's movement.
		Vector3 position = Contexts.sharedInstance.gUI.gUIBase.value.WorldToCanvasPoint(this.position);
		position.y += offsetY;
		base.transform.position = position;
	}

	private void Handler_OnShow()
	{
	}

	private void Handler_OnHide()
	{
		Destroy();
	}

	public void OnInputState(InputEntity entity, InputState value)
	{
		// Killing running tweens first stops an older fade from overriding the new target when the
		// state changes quickly. Interactivity switches at once, not after the 0.35 s fade.
		canvasGroup.DOKill(false);
		canvasGroup.DOFade((value != InputState.World) ? 0 : 1, 0.35f);
		bool isWorld = value == InputState.World;
		canvasGroup.interactable = isWorld;
		canvasGroup.blocksRaycasts = isWorld;
	}
}
