/*
 * Drives a placed treasure chest from spawn to despawn. SpawnChest skips chests already recorded
 * as collected in the saved game. Otherwise it takes a pooled ChestViewController, skins it by
 * chest type and starts listening for players. OpenChest rolls an optional equipment reward and
 * plays an open animation. The view reports back through four callbacks: spawn orbs when the chest
 * opens, close straight away when there is no item, show the item when there is one, and despawn
 * once the chest has closed. An item reward also pushes an input state, half-pauses and moves the
 * camera, and CloseChest undoes all of these.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using Entitas;
using DG.Tweening;
using CatQuest.Data;

public class ChestTrigger : GameTrigger {

	/// <summary>
	/// Wood chests never roll an item. Each type selects one of the five skin fields in
	/// GetChestSkin.
	/// </summary>
	public enum ChestType
	{
		Wood,
		Normal,
		Purple,
		Gold,
		Monster,
	}

	[BoxGroup("ChestTrigger Properties")]
	public TriggerID triggerID;

	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestType chestType;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	int expAmount;

	/// <summary>
	/// Together with expAmount, this sets how the experience total is split into orbs. Zero in
	/// either field spawns no experience.
	/// </summary>
	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	int numberOfExpOrbs = 10;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	int goldAmount;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	int numberOfGoldOrbs = 10;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[ShowIf("IsItemChest")]
	bool useLootTable;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[ShowIf("IsItemChest")]
	[HideIf("useLootTable")]
	[TableList]
	LootTableItem[] items;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[ShowIf("IsItemChest")]
	[MinValue(1)]
	int itemLevel = 1;

	[BoxGroup("ChestTrigger Properties")]
	[SerializeField]
	[ShowIf("IsItemChest")]
	[ShowIf("useLootTable")]
	LootTable lootTable;

	[BoxGroup("ChestTrigger Properties")]
	[OnValueChanged("UpdatePreview")]
	public bool isMonsterChest;

	[BoxGroup("Chest Skins")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestSkinData chestboxChestSkin;

	[BoxGroup("Chest Skins")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestSkinData normalChestSkin;

	[BoxGroup("Chest Skins")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestSkinData purpleChestSkin;

	[BoxGroup("Chest Skins")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestSkinData goldChestSkin;

	[BoxGroup("Chest Skins")]
	[SerializeField]
	[OnValueChanged("UpdatePreview")]
	ChestSkinData monsterChestSkin;

	/// <summary>
	/// Pooled view for this chest. It is null before SpawnChest and after DespawnChest, and the
	/// open, close and unlock methods use it directly.
	/// </summary>
	ChestViewController chest;

	/// <summary>
	/// Set on the first OpenChest so that later calls do nothing.
	/// </summary>
	bool opened;
	EquipmentItemData rewardItem;
	/// <summary>
	/// Records whether OpenChest took the item path that moved the camera, pushed input and paused,
	/// so CloseChest knows to restore them.
	/// </summary>
	bool cameraLookedAtChest;

	public override void OnAwake() {
		collider.gameObject.layer = Constants.Layer.Trigger;
	}

	public void SpawnChest() {

		var chestsCollected = Contexts.sharedInstance.gameState.savedGame.value.chestsCollected;
		if (chestsCollected.Contains (triggerID)) {
			// A collected chest disables this component, so its trigger handlers return early and
			// no view is taken from the pool.
			enabled = false;
			return;
		}

		chest = Contexts.sharedInstance
			.framework.gameObjectPoolService.value
			.GetInstance<ChestViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.caveChest);

		// Setting position on the view also updates its sorting order from the new height.
		chest.position = transform.position;
		chest.SetChestSkin(GetChestSkin());

		gameObject.SetActive(true);

		filterType = TriggerFilterEnum.Player;

		// Attach the event
		OnTriggerEnter.AddListener(ChestTrigger_OnTriggerEnter);
		OnTriggerExit.AddListener(ChestTrigger_OnTriggerExit);
	}

	public void DespawnChest() {
		if (chest != null) {
			chest.Destroy();
			chest = null;
		}
		gameObject.SetActive(false);
	}

	public void OpenChest() {
		if (opened) return;

		opened = true;
		if (chestType != ChestType.Wood) {
			rewardItem = SelectItemReward();
		} else {
			rewardItem = null;
		}
		var itemRewarded = (rewardItem != null);
		if (itemRewarded) {
			// The equipment is granted when the chest opens, before the reward is shown.
			Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(rewardItem, itemLevel);
		} 

		cameraLookedAtChest = false;
		if (itemRewarded) {
			var normalFov = Contexts.sharedInstance.config.cameraPreset.value.fieldOfView;
			// This pushed None state and the UI state pushed in OnShowItemReward are both popped
			// in CloseChest, with UI popped first.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

			ScriptingUtils.CameraLookAt(transform.position, 1f, Ease.OutQuad, () => {
			});
			chest.PlayChestOpenEpicAnimation(OnChestOpened, OnChestOpenAnimEnd, OnShowItemReward, OnChestCloseAnimEnd);
			// Without an item, the camera, input and pause are left untouched, and
			// OnChestOpenAnimEnd closes the chest directly.
			cameraLookedAtChest = true;
		} else {
			chest.PlayChestOpenAnimation(OnChestOpened, OnChestOpenAnimEnd, OnShowItemReward, OnChestCloseAnimEnd);
		}

		OnTriggerEnter.RemoveListener(ChestTrigger_OnTriggerEnter);
		OnTriggerExit.RemoveListener(ChestTrigger_OnTriggerExit);
	}

	public void CloseChest() {
		chest.PlayChestCloseAnimation();
		if (cameraLookedAtChest) {
			// Input is restored, the game unpaused and the dungeon checked only after the camera
			// has moved back over 0.6 seconds.
			ScriptingUtils.CameraUnlook(0.6f, Ease.OutQuad, () => {
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
				Contexts.sharedInstance.gameState.CreateUnpauseCommand();
				CheckDungeonComplete();

			});
		} else {
			CheckDungeonComplete();
		}
	}

	public void UnlockChest() {
		chest.PlayChestUnlockAnimation();
	}

	void OnChestOpened() {
		// Rumbles both controller indices 0 and 1.
		SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
		SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);

		bool expSpawned = expAmount > 0 && numberOfExpOrbs > 0;
		if (expSpawned) {
			SpawnCollectible(Collectible.CollectibleType.EXP, expAmount, numberOfExpOrbs);				
		}
		bool goldSpawned = goldAmount > 0 && numberOfGoldOrbs > 0;
		if (goldSpawned) {
			SpawnCollectible(Collectible.CollectibleType.GOLD, goldAmount, numberOfGoldOrbs);
		}

	}

	void OnChestOpenAnimEnd() {
		// A chest without an item closes as soon as the open animation ends. Chests with an item
		// wait for the item screen to call CloseChest.
		if (rewardItem == null) {
			CloseChest();
		}
	}

	void OnChestCloseAnimEnd() {
		DespawnChest();
	}

	void OnShowItemReward() {
		if (rewardItem != null) {
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			// CloseChest is passed as the callback, so dismissing the item screen starts the close
			// path.
			Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(rewardItem, CloseChest);
		}
	}

	void ChestTrigger_OnTriggerEnter(GameEntity obj){
		if (!enabled) {
			return;
		}

		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) {
			// In single player only player 0's controlled character may trigger the chest.
			var isCorrectPlayer = obj.isPlayerControlled && obj.playerId.value == 0;
			if (!isCorrectPlayer) {
				return;
			}
		}

		if (Contexts.sharedInstance.game.GetEntityWithTrigger(this) == null) {
			Contexts.sharedInstance.game.CreateTrigger(this);
		}

		if (isMonsterChest) {
			// Only shows the instruction. Opening is not decided here.
			var hasKey = Contexts.sharedInstance.gameState.PlayerHasKey(requiredKey);
			if (!hasKey) {
				Contexts.sharedInstance.gUI.gUIBase.value.ShowMonsterChestInstruction();
			}
		}

		if (chestType == ChestType.Gold) {
			var hasGoldenKey = Contexts.sharedInstance.gameState.PlayerHasKey(Contexts.sharedInstance.config.gameConfig.value.keys.goldenKey);
			if (!hasGoldenKey) {
				Contexts.sharedInstance.gUI.gUIBase.value.ShowGoldChestInstruction();
			}
		}
	}

	void ChestTrigger_OnTriggerExit(GameEntity obj){
		if (!enabled) {
			return;
		}

		var shouldRemoveTrigger = false;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) {
			shouldRemoveTrigger = !triggeringEntities.Contains (Contexts.sharedInstance.game.GetEntityWithPlayerId (0));
		} else {
			shouldRemoveTrigger = triggeringEntities.Count == 0;
		}

		if (shouldRemoveTrigger && Contexts.sharedInstance.game.GetEntityWithTrigger(this) != null) {
			Contexts.sharedInstance.game.RemoveTrigger(this);
			// The instructions appear on entry and are hidden here once the trigger entity is
			// removed, or in OnObtained.
			HideChestInstruction();
		}
	}

	EquipmentItemData SelectItemReward()
	{
		// Weighted pick: Range(0, total) returns 0 to total-1. With weights 3 and 1, values 0 to 2
		// give the first item and 3 gives the second.
		var list = useLootTable ? lootTable.list : items;

		// Calculate total weight
		int total = 0;
		foreach (var item in list) {
			total += item.weight;
		}

		int r = UnityEngine.Random.Range (0, total);
		total = 0;
		foreach (var item in list) {
			total += item.weight;
			if (r < total) {
				return item.item;
			}
		}

		// Reached when the list is empty or every weight is zero. For example, with weights 0 and
		// 0, total is 0, Range(0, 0) returns 0, and 0 < 0 never holds. The chest then gives no
		// item and closes on its own.
		return null;
	}

	void SpawnCollectible(Collectible.CollectibleType type, int amount, int numberOfOrbs) {
		// Integer division happens before the float cast. For example, 25 over 10 orbs gives 2 per
		// orb, so 20 is spawned in total. With 100 over 10, each orb carries 10.
		int perOrbAmount = Mathf.FloorToInt ((float)(amount / numberOfOrbs));
		for (int i = 0; i < numberOfOrbs; i++) {
			Contexts.sharedInstance.game.CreateCollectibleDrop (
				type,
				transform.position,
				perOrbAmount,
				true
			);
		}
	}

	ChestSkinData GetChestSkin() {
		switch (chestType) {
			case ChestType.Wood:
				return chestboxChestSkin;
			case ChestType.Normal:
				return normalChestSkin;
			case ChestType.Purple:
				return purpleChestSkin;
			case ChestType.Gold:
				return goldChestSkin;
			case ChestType.Monster:
				return monsterChestSkin;
		}

		// Only reached for a ChestType value outside the five cases above.
		throw new Exception("ChestTrigger::GetChestSkin - no skin??");
	}

	void CheckDungeonComplete() {
		FindObjectOfType<SceneController> ().CheckDungeonComplete ();
	}

	bool IsItemChest() {
		// Used by the ShowIf attributes to show the item fields for every type except Wood.
		return chestType != ChestType.Wood;
	}

	void HideChestInstruction() {
		if (isMonsterChest) {
			Contexts.sharedInstance.gUI.gUIBase.value.HideMonsterChestInstruction();
		}
		if (chestType == ChestType.Gold) {
			Contexts.sharedInstance.gUI.gUIBase.value.HideGoldChestInstruction();
		}
	}

	public override void OnObtained(GameStateEntity entity) {
		// Hides whichever key instruction was shown once the trigger's result is obtained.
		HideChestInstruction();
	}
}
