/*
 * Each frame, unless interaction is blocked or triggers are off, scans trigger entities and acts
 * on the first one a player is interacting with. Key-locked triggers are skipped until the player
 * holds the key. Portals push or pop scenes and record entry and exit portals. Checkpoints store
 * spawn points, save the game and start a catnap. Chests open and are marked obtained, and other
 * interactables run their interaction. Every handled trigger returns at once, so at most one
 * trigger acts per frame.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class TriggerEnteredSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly ConfigContext configContext;
    readonly GameContext gameContext;
    readonly GameStateContext gameStateContext;
    readonly AudioContext audioContext;
    readonly IGroup<GameEntity> group;

    /// <summary>
    /// ClearTriggers refills this shared buffer while Execute's loop is using it. Every caller
    /// returns straight afterwards, so the loop never resumes on the refilled list.
    /// </summary>
    List<GameEntity> entities = new List<GameEntity>();
    
    public TriggerEnteredSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        audioContext = contexts.audio;

        group = gameContext.GetGroup(GameMatcher.Trigger);
    }

    public void Execute()
    {
        // Either flag suspends all trigger handling for the frame, including key checks.
        if (gameStateContext.HasGameStateFlag(GameStateFlags.CannotInteract) || gameStateContext.HasGameStateFlag(GameStateFlags.TriggersOff))
        {
            return;
        }

		group.GetEntities(entities);
		foreach (GameEntity e in entities)
		{
            // Triggers without a required key are always usable; locked ones are skipped until
            // PlayerHasKey succeeds.
            if(e.trigger.value.requiredKey != null && !gameStateContext.PlayerHasKey(e.trigger.value.requiredKey)) {
                continue;
            }

            // Trigger kinds are tested with as-casts in turn, and a trigger that matches none of
            // them is ignored.
            PortalTrigger portalTrigger = e.trigger.value as PortalTrigger;
            if(portalTrigger != null) {
                // The first triggering entity holding an interact command fires the portal.
                foreach(var playerEntity in portalTrigger.triggeringEntities) {
                    if(playerEntity.hasInteractCommand) {
                        // An exit portal pops a scene and removes the entry record. Its exit
                        // target is either the portal used on the way in or the portal's own
                        // destination.
                        if(portalTrigger.isExitPortal) {
                            if (portalTrigger.useEntryPortalForExit) {
                                // This reads entryPortal, so an entry portal must have been
                                // recorded by an earlier push.
                                gameStateContext.ReplaceExitPortal(gameStateContext.entryPortal.portalID);
                            } else {
                                gameStateContext.ReplaceExitPortal(portalTrigger.destinationPortalID);
                            }
                            gameStateContext.RemoveEntryPortal();
                            frameworkContext.CreateSceneCommand(SceneCommand.Pop, null, configContext.gameConfig.value.cameraTransitions.dungeon);
                        } else {
                            // An entry portal records both ends before pushing its destination
                            // scene, so a later exit portal can return through entryPortal.
                            gameStateContext.ReplaceEntryPortal(portalTrigger.portalID);
                            gameStateContext.ReplaceExitPortal(portalTrigger.destinationPortalID);
                            
                            frameworkContext.CreateSceneCommand(SceneCommand.Push, portalTrigger.destinationScene, configContext.gameConfig.value.cameraTransitions.dungeon);
                        }

                        audioContext.StopBGM(0.5f);
                        audioContext.CreateSFX(configContext.gameConfig.value.sounds.caveTransition);
                        portalTrigger.Interact();
                        
                        // Both this portal and the resulting exit portal are marked obtained, so
                        // GetEntityWithPortalID must find an entity for each ID.
                        gameStateContext.GetEntityWithPortalID(portalTrigger.portalID).isObtained = true;
                        gameStateContext.GetEntityWithPortalID(gameStateContext.exitPortal.portalID).isObtained = true;

                        Contexts.sharedInstance.gameState.SaveGame(false); // save game now to prevent infinite portal loop

                        // The portal's trigger entity is flagged destroyed, and ClearTriggers then
                        // destroys every trigger entity outright.
                        e.isDestroyed = true;
                        ClearTriggers();
                        return;
                    }
                }
            }

            CheckpointTrigger checkpointTrigger = e.trigger.value as CheckpointTrigger;
            if(checkpointTrigger != null) {
                foreach(var playerEntity in checkpointTrigger.triggeringEntities) {
                    if (playerEntity.hasInteractCommand) {
                        // Records the checkpoint's p1 and p2 spawn positions, then saves
                        // everything before any catnap starts.
                        gameStateContext.ReplaceCheckpoint(checkpointTrigger.p1SpawnPoint.position, checkpointTrigger.p2SpawnPoint.position, true);

                        gameStateContext.SaveAll();


                        // In two-player mode only the interacting player catnaps and leaves the
                        // trigger's list. The checkpoint is destroyed once that list is empty, so
                        // two players inside need two separate interactions. The return follows
                        // the Remove directly, so the modified list is not enumerated further.
                        if(gameStateContext.IsTwoPlayerMode()) {
                            playerEntity.ReplaceCatnapCommand(0);

                            checkpointTrigger.triggeringEntities.Remove(playerEntity);
                            e.isDestroyed = checkpointTrigger.triggeringEntities.Count == 0;
                        } else {
                            // Otherwise players 0 and 1 catnap together, matching
                            // CatnapViewSystem's wait for all catnappers, and the checkpoint is
                            // destroyed at once. Unlike the other branches, this one leaves other
                            // triggers and interact commands in place.
                            var p1 = gameContext.GetEntityWithPlayerId(0);
                            p1.ReplaceCatnapCommand(0);
                            var p2 = gameContext.GetEntityWithPlayerId(1);
                            p2.ReplaceCatnapCommand(0);

                            e.isDestroyed = true;
                        }

                        audioContext.CreateSFX(configContext.gameConfig.value.sounds.worldUIButtonPress);
                        return;
                    }
                }
            }

            ChestTrigger chestTrigger = e.trigger.value as ChestTrigger;
            if(chestTrigger != null) {
                foreach(var playerEntity in chestTrigger.triggeringEntities) {
                    if (playerEntity.hasInteractCommand) {
                        chestTrigger.OpenChest();
                        // The chest entity is used without a check, so GetEntityWithChestID must
                        // find one for this triggerID.
                        var chest = gameStateContext.GetEntityWithChestID(chestTrigger.triggerID);
                        chest.isObtained = true;

                        Contexts.sharedInstance.gameState.SaveGame(false);

                        e.isDestroyed = true;
                        ClearTriggers();
                        return;
                    }
                }
            }

            Interactable interactable = e.trigger.value as Interactable;
            if(interactable != null) {
                // The first interacting player is found before acting, so the trigger is handled
                // once even when several entities are inside.
                GameEntity playerEntity = null;
                foreach(var pe in interactable.triggeringEntities) {
                    if (pe.hasInteractCommand) {
                        playerEntity = pe;
                        break;
                    }
                }

                if(playerEntity != null) {
                    // This entity is destroyed outright, rather than flagged, before Interact
                    // runs.
                    e.Destroy();
                    interactable.Interact();

                    ClearTriggers();
                    audioContext.CreateSFX(configContext.gameConfig.value.sounds.worldUIButtonPress);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Destroys every trigger entity and removes any interact command from players 0 and 1, so no
    /// pending press reaches the next frame's scan. Both player entities must exist, because the
    /// lookups are used unchecked.
    /// </summary>
    void ClearTriggers()
    {
        group.GetEntities(entities);
        foreach (GameEntity e in entities)
        {
            e.Destroy();
        }

        var p1 = gameContext.GetEntityWithPlayerId(0);
        if (p1.hasInteractCommand) {
            p1.RemoveInteractCommand();
        }

        var p2 = gameContext.GetEntityWithPlayerId(1);
        if (p2.hasInteractCommand) {
            p2.RemoveInteractCommand();
        }
    }
}
