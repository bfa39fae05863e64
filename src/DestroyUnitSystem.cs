/*
 * Each frame, turns killed monsters and despawned units into destroyed entities. A killed monster
 * waits until its die animation has ended. It then plays death VFX and SFX and spawns drops, each
 * unless its flags forbid it. It also loses its AI behavior, updates and notifies its spawner, and
 * is flagged destroyed. Despawned units lose any AI behavior and are flagged destroyed at once.
 */
using Entitas;
using UnityEngine;

public sealed class DestroyUnitSystem : IExecuteSystem
{
    readonly GameContext gameContext;
    readonly IGroup<GameEntity> killed;
    readonly IGroup<GameEntity> despawned;

    public DestroyUnitSystem(Contexts contexts)
    {
        gameContext = contexts.game;
        killed = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.Killed));
        despawned = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Unit, GameMatcher.Despawned));
    }

    public void Execute()
    {
        foreach (GameEntity e in killed)
        {
            // A killed monster is skipped each frame until the die animation has ended.
            if(e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) {
                // play VFX, SFX, and spawn drops if supposed
                if(!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotPlayDeathVFX)) {
                    Contexts.sharedInstance.game.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.deathVFXData, e.position.value);
                }
                if(!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotPlayDeathSFX)) {
                    Contexts.sharedInstance.audio.CreateSFX(e.unit.data.onGetKilledSFX);
                }
                if(!e.unitFlags.value.HasUnitFlag(UnitFlags.CannotSpawnDrops)) {
                    ScriptingUtils.SpawnDrops(e.unit.data, e.unitLevel.value, e.position.value);
                }

                // remove AI or else it'll cause problems in deactivating
                if(e.hasAIBehavior) {
                    e.RemoveAIBehavior();
                }

                // decrement spawner counters
                if(e.hasSpawnerRef) {
                    // Both counts drop, so the monster is not refilled; for example, 3 and 3
                    // become 2 and 2, and the next activation spawns 2 − 2 = 0.
                    var spawnerComponent = e.spawnerRef.value.spawner;
                    spawnerComponent.currentCount--;
                    spawnerComponent.spawnedCount--;
                    spawnerComponent.link.MonsterKilled();
                    // SpawnerCleared fires once currentCount reaches exactly zero.
                    if(spawnerComponent.currentCount == 0) {
                        spawnerComponent.link.SpawnerCleared();
                    }
                }

                e.isDestroyed = true;
            }
        }

        // Despawned units need no animation wait, because DespawnUnitSystem has already released
        // their view.
        foreach(GameEntity e in despawned) {
            if(e.hasAIBehavior) {
                e.RemoveAIBehavior();
            }
            
            e.isDestroyed = true;
        }
    }
}
