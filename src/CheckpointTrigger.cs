/*
 * Maintains one trigger entity in the game context per checkpoint: it is created when a qualifying
 * entity enters and removed once the relevant entities have left. The enter and exit handlers are
 * attached to the base class relays only while the component is enabled. An entity carrying the
 * CannotTriggerPortal flag has that flag cleared by its next entry or exit, and that entry is
 * ignored.
 */
using UnityEngine;
using CatQuest.Data;

public class CheckpointTrigger : GameTrigger {
	public TriggerID triggerID;

	public override void OnAwake() {
		// Places the collider on the Trigger layer so the physics layer setup decides what it can
		// touch.
		collider.gameObject.layer = Constants.Layer.Trigger;
	}

	public Transform p1SpawnPoint;
	public Transform p2SpawnPoint;
			
	void OnEnable()
	{
		// Restricts the base trigger to player entities before any events arrive.
		filterType = TriggerFilterEnum.Player;

		// Attach the event
		OnTriggerEnter.AddListener(CheckpointTrigger_OnTriggerEnter);
		OnTriggerExit.AddListener(CheckpointTrigger_OnTriggerExit);
	}
	void OnDisable()
	{
		// Clearing the tracked entities means a re-enabled checkpoint starts with nobody counted
		// as inside.
		triggeringEntities.Clear ();
		// remove the event
		OnTriggerEnter.RemoveListener(CheckpointTrigger_OnTriggerEnter);
		OnTriggerExit.RemoveListener(CheckpointTrigger_OnTriggerExit);
	}

	void CheckpointTrigger_OnTriggerEnter(GameEntity obj){
		if (!enabled) {
			return;
		}

		if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal)) {
			// The flag only suppresses this one entry. The next entry by the same entity goes
			// through normally.
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
			return;
		}

		var shouldCreateNewTriggeringEntity = false;
		// In single player only player 0's own controlled character counts. In other modes any
		// entity that passes the player filter does.
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) {
			shouldCreateNewTriggeringEntity = obj.isPlayerControlled && obj.playerId.value == 0;
		} 
		else {
			shouldCreateNewTriggeringEntity = true;
		}

		// The null check keeps at most one trigger entity for this checkpoint when several
		// entities enter.
		if (shouldCreateNewTriggeringEntity && Contexts.sharedInstance.game.GetEntityWithTrigger(this) == null) {
			Contexts.sharedInstance.game.CreateTrigger(this);
		}
	}

	void CheckpointTrigger_OnTriggerExit(GameEntity obj){
		if (!enabled) {
			return;
		}

		if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal)) {
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
		}

		var shouldRemoveTrigger = false;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) {
			// In single player the trigger goes away once player 0's entity is no longer among
			// triggeringEntities. In other modes it goes away only when that set is empty.
			shouldRemoveTrigger = !triggeringEntities.Contains (Contexts.sharedInstance.game.GetEntityWithPlayerId (0));
		} else {
			shouldRemoveTrigger = triggeringEntities.Count == 0;
		}

		if (shouldRemoveTrigger && Contexts.sharedInstance.game.GetEntityWithTrigger(this) != null) {
			Contexts.sharedInstance.game.RemoveTrigger(this);

		}
	}
}
