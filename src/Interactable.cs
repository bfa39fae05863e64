/*
 * Turns player overlaps with this trigger collider into a game-context trigger entity, keyed by
 * this component, and removes that entity when the relevant players leave. An entry is ignored
 * once, with its flag cleared, when the entity carries the portal or interactable suppression flag
 * that the teleport helpers set. In single player only player 0 counts. In two-player mode the
 * RequiresBothPlayers setting waits for two overlapping entities. Interact only dispatches
 * OnInteract to its listeners.
 */
using System;
using Sigtrap.Relays;
using UnityEngine;

public class Interactable : GameTrigger
{
    public TwoPlayerModeFlags twoPlayerModeFlags;

    public Relay OnInteract = new Relay();

    public override void OnAwake()
    {
        filterType = TriggerFilterEnum.Player;
        // The Trigger layer is the one TeleporterTeleport's overlap test scans to detect an
        // interactable under a teleported unit.
        collider.gameObject.layer = Constants.Layer.Trigger;
        OnTriggerEnter.AddListener(Interactable_OnTriggerEnter);
        OnTriggerExit.AddListener(Interactable_OnTriggerExit);
    }

    private void OnDestroy()
    {
        OnTriggerEnter.RemoveAll(true, true);
        OnTriggerExit.RemoveAll(true, true);
    }

    private void Interactable_OnTriggerEnter(GameEntity obj)
    {
        bool ignoreTrigger = false;
        // Both flags are one-shot: the first entry after a teleport clears them and is ignored,
        // and the next entry counts normally.
        if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
            ignoreTrigger = true;
        }

        if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerInteractable))
        {
            obj.unitFlags.value &= ~UnitFlags.CannotTriggerInteractable;
            ignoreTrigger = true;
        }

        if (ignoreTrigger) return;

        bool shouldInteract = false;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            shouldInteract = obj.isPlayerControlled && obj.playerId.value == 0;
        }
        else
        {
            if (RequiresBothPlayers())
            {
                // With both players required, the trigger entity appears only while two entities
                // overlap at once.
                shouldInteract = triggeringEntities.Count == 2;
            }
            else
            {
                shouldInteract = true;
            }
        }

        if (shouldInteract)
        {
            // The existence check keeps one trigger entity per Interactable, because Trigger is a
            // primary entity index and a second entity with the same key would collide.
            var e = Contexts.sharedInstance.game.GetEntityWithTrigger(this);

            if (e == null)
            {
                Contexts.sharedInstance.game.CreateTrigger(this);
            }
        }
    }

    private void Interactable_OnTriggerExit(GameEntity obj)
    {
        // Exit clears only the portal flag, so a leftover interactable flag stays until the next
        // entry consumes it.
        if (obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
        }

        bool shouldRemove = false;
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            // In single player the trigger survives other entities leaving, as long as player 0
            // still overlaps.
            shouldRemove = !triggeringEntities.Contains(Contexts.sharedInstance.game.GetEntityWithPlayerId(0));
        }
        else
        {
            // In two-player mode removal waits until nobody overlaps, even when both players were
            // needed to create the entity.
            shouldRemove = triggeringEntities.Count == 0;
        }

        if (shouldRemove)
        {
            var e = Contexts.sharedInstance.game.GetEntityWithTrigger(this);

            if (e != null)
            {
                Contexts.sharedInstance.game.RemoveTrigger(this);
            }
        }

    }

    public void Interact()
    {
        OnInteract.Dispatch();
    }

    public bool RequiresBothPlayers()
    {
        return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
    }
}
