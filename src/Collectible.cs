/*
 * A gold or experience pickup. When the collector layer touches it, it disables its own collider,
 * plays the collect animation and sound, and scales its amount by the collector entity's passive
 * bonus. ExecuteCollection then creates the pickup entity for that amount and raises OnCollect.
 * The collider stays off from creation and on return to the pool, and EndOfMovementCallBack turns
 * it back on. UpdateSkin picks a skin for the position's environment in the overworld and the
 * dungeon skin everywhere else.
 */
using System;
using UnityEngine;
using Entitas.Unity;
using Entitas.Unity.VisualDebugging;
using Sirenix.OdinInspector;
using Sigtrap.Relays;
using CQ2;
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Core;
using UnityEngine.Rendering;

[RequireComponent (typeof(Collider2D))]
public class Collectible : PoolableMonoBehaviour {
	public enum CollectibleType {
		GOLD,
		EXP
	}

	public CollectibleType type;
	public bool randomAmount;
	[ShowIf("randomAmount")]
	public int amountMin;
	[ShowIf("randomAmount")]
	public int amountMax;
	[HideIf("randomAmount")]
	public int amount;

	Collider2D cachedCollider;


	[SerializeField]
	SortingGroup sortingGroup;
	[SerializeField]
	Animation animation;

	[SerializeField]
	[ShowIf("IsGold")]
	SkinnedCollectibleGold skinnedCollectibleGold;
	[SerializeField]
	[ShowIf("IsExp")]
	SkinnedCollectibleExp skinnedCollectibleExp;

	public Relay OnCollect = new Relay();

	void Awake() {
		cachedCollider = GetComponent<CircleCollider2D> ();
		if (randomAmount) {
			// The integer Range excludes its maximum. For example, a min of 5 and a max of 10
			// gives a value from 5 to 9.
			amount = UnityEngine.Random.Range (amountMin, amountMax);
		}

		UpdateSorting();
	}

	void OnTriggerEnter2D(Collider2D collision) {
		var layer = collision.gameObject.layer;
		if (layer == Constants.Layer.Collector) {
			// Turning the collider off first stops a second collector contact from collecting the
			// same pickup again.
			cachedCollider.enabled = false;
			// The entity is read from the collector's parent GameObject through its entity link.
			var entity = collision.gameObject.transform.parent.gameObject.GetEntityLink().entity as GameEntity;
			switch (type) {
				case CollectibleType.EXP:
					animation.Play("exp_collect", PlayMode.StopAll);
					Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.expPickUp);
					// The bonus is a percentage. For example, amount 20 at 150 gives 30, and
					// amount 7 at 110 gives 7.7, which floors to 7.
					amount = Mathf.FloorToInt(amount * entity.passiveStats.expIncrease.Value / 100f);
					break;
				case CollectibleType.GOLD:
					animation.Play("gold_collect", PlayMode.StopAll);
					Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.goldPickUp);
					amount = Mathf.FloorToInt(amount * entity.passiveStats.goldIncrease.Value / 100f);
					break;
			}
		}
	}

	public void ExecuteCollection() {
		GameEntity dropPickupActualEntity = null;
		switch (type) {
			case CollectibleType.EXP:
				dropPickupActualEntity = Contexts.sharedInstance.game.ExpDropPickup(amount, transform.position);
				break;
			case CollectibleType.GOLD:
				dropPickupActualEntity = Contexts.sharedInstance.game.GoldDropPickup(amount, transform.position);
				break;
		}
		// Attaches this view to the new pickup entity before listeners on OnCollect are told.
		dropPickupActualEntity.AddCollectibleObject(this);

		OnCollect.Dispatch();
	}

	public void UpdateSorting() {
		sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y);
	}

	public void EndOfMovementCallBack() {
		// The only place in this class that turns the collider back on after creation or return.
		cachedCollider.enabled = true;
	}

	#region Poolable Overrides
	protected internal override void OnCreateInstance() {
		cachedCollider.enabled = false;
	}
	protected internal override void OnGetInstance() {
		switch (type) {
			case CollectibleType.EXP:
				animation.Play("exp", PlayMode.StopAll);
				break;
			case CollectibleType.GOLD:
				animation.Play("gold", PlayMode.StopAll);
				break;
		}
	}
	protected internal override void OnReturnInstance() {
		cachedCollider.enabled = false;
		animation.Stop();
		// Kills tweens that target the transform, so a pooled pickup is not moved by tweens left
		// over from its previous use.
		transform.DOKill();
	}
	#endregion

	SkinData GetEnvironmentSpecificGoldSkin(Vector3 position) {
		if (ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
		{
			// Only Grassland and Desert have their own skins. Any other environment falls through
			// to the dungeon skin.
			switch (ScriptingUtils.GetEnvironment(position)) {
				case CQ2.Environment.Grassland:
					return Contexts.sharedInstance.config.gameConfig.value.skins.grasslandGold;
				case CQ2.Environment.Desert:
					return Contexts.sharedInstance.config.gameConfig.value.skins.desertGold;
			}
		} 

		return Contexts.sharedInstance.config.gameConfig.value.skins.dungeonGold;
	}

	SkinData GetEnvironmentSpecificExpSkin(Vector3 position) {
		if (ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld)
		{
			switch (ScriptingUtils.GetEnvironment(position)) {
				case CQ2.Environment.Grassland:
					return Contexts.sharedInstance.config.gameConfig.value.skins.grasslandExp;
				case CQ2.Environment.Desert:
					return Contexts.sharedInstance.config.gameConfig.value.skins.desertExp;
			}
		} 

		return Contexts.sharedInstance.config.gameConfig.value.skins.dungeonExp;
	}

	bool IsGold() {
		return type == Collectible.CollectibleType.GOLD;
	}

	bool IsExp() {
		return type == Collectible.CollectibleType.EXP;
	}

	public void UpdateSkin(Vector3 position) {
		if (IsGold()) {
			skinnedCollectibleGold.SetSkin(GetEnvironmentSpecificGoldSkin(position));
		}

		if (IsExp()) {
			skinnedCollectibleExp.SetSkin(GetEnvironmentSpecificExpSkin(position));
		}
	}
}
