/*
 * The pooled visual for a chest. It places the chest, sets its skin and plays its animator states.
 * Each Play method for opening stores four callbacks that the matching AnimationEvent_ handlers
 * run later. Each handler runs its callback once and then clears it, so a repeated event does
 * nothing until a new open call stores callbacks again. The close animation stores no callbacks,
 * so its end event uses the callback from the earlier open call. The pool hooks turn the animator
 * off while the chest is pooled and reset it to idle when the chest is handed out.
 */
using System;
using Gardaro.Core;
using DG.Tweening;
using UnityEngine;
using Sirenix.OdinInspector;
using CQ2;
using CatQuest.Data;
using UnityEngine.Rendering;

public class ChestViewController : PoolableMonoBehaviour {

	[SerializeField] SkinnedChest skin;
	[SerializeField] Animator animator;
	[SerializeField] SortingGroup sortingGroup;
	[SerializeField] SpriteRendererTinter tinter;

	[SerializeField] Color unlockTintColor;
	[SerializeField] float unlockTintFlashDuration;

	Action onChestOpened;
	Action onChestOpenAnimEnd;
	Action onChestCloseAnimEnd;
	Action onShowItemReward;

	public Vector3 position {
		get { return transform.position; }
		set {
			transform.position = value;

			// Keeps the draw order in step with the height on every move.
			sortingGroup.sortingOrder = Formula.GetSortingOrder(value.y);
		}
	}

	public void SetChestSkin(ChestSkinData skinData) {
		skin.SetSkin(skinData);
	}

	/// <summary>
	/// The state names are hashed once per instance, so each Play call does no string lookup.
	/// </summary>
	int chestIdleHash = Animator.StringToHash("chest_idle");
	int chestOpenHash = Animator.StringToHash("chest_open");
	int chestOpenEpicHash = Animator.StringToHash("chest_open_epic");
	int chestCloseHash = Animator.StringToHash("chest_close");


	public void PlayChestOpenAnimation(Action onChestOpened, Action onChestOpenAnimEnd, Action onShowItemReward, Action onChestCloseAnimEnd) {
		this.onChestOpened = onChestOpened;		
		this.onChestOpenAnimEnd = onChestOpenAnimEnd;		
		this.onShowItemReward = onShowItemReward;		
		this.onChestCloseAnimEnd = onChestCloseAnimEnd;

		// Layer -1 and normalized time 0 make the state restart from its beginning, even when it
		// is already playing.
		animator.Play(chestOpenHash, -1, 0);	
	}

	public void PlayChestOpenEpicAnimation(Action onChestOpened, Action onChestOpenAnimEnd, Action onShowItemReward, Action onChestCloseAnimEnd) {
		this.onChestOpened = onChestOpened;		
		this.onChestOpenAnimEnd = onChestOpenAnimEnd;		
		this.onShowItemReward = onShowItemReward;		
		this.onChestCloseAnimEnd = onChestCloseAnimEnd;

		animator.Play(chestOpenEpicHash, -1, 0);	
	}

	public void PlayChestCloseAnimation() {
		animator.Play(chestCloseHash, -1, 0);	
	}

	public void PlayChestUnlockAnimation() {
		// Unlocking only flashes the tint. It does not change the animator state.
		tinter.Flash (unlockTintColor, unlockTintFlashDuration);
	}

	void AnimationEvent_OnChestOpened() {
		if (onChestOpened != null) {
			onChestOpened();
			onChestOpened = null;
		}
	}

	void AnimationEvent_OnChestOpenAnimEnd() {
		if (onChestOpenAnimEnd != null) {
			onChestOpenAnimEnd();
			onChestOpenAnimEnd = null;
		}
	}

	void AnimationEvent_OnChestCloseAnimEnd() {
		if (onChestCloseAnimEnd != null) {
			onChestCloseAnimEnd();
			onChestCloseAnimEnd = null;
		}
	}
		
	void AnimationEvent_OnShowItemReward() {
		if (onShowItemReward != null) {
			onShowItemReward();
			onShowItemReward = null;
		}
	}		

	#region Poolable Overrides
	protected internal override void OnCreateInstance() {
		animator.enabled = false;
	}

	protected internal override void OnGetInstance() {
		animator.enabled = true;
		// Each instance handed out by the pool starts in the idle state, whatever it was playing
		// before it was returned.
		animator.Play(chestIdleHash, -1, 0);
	}

	protected internal override void OnReturnInstance() {
		animator.enabled = false;
	}
	#endregion
}
