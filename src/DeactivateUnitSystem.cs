/*
 * Each frame, deactivates non-player units flagged ToBeDeactivated. Every matched entity becomes
 * inactive and loses the flag. NPCs, and monsters whose spawner is still active, get a 0.5s view
 * deactivation. Monsters whose spawner is inactive get a 0.5s despawn command instead.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DeactivateUnitSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;
    List<GameEntity> entities = new List<GameEntity>();

    public DeactivateUnitSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.ToBeDeactivated).NoneOf(GameMatcher.PlayerControlled));
    }

    public void Execute()
    {
        group.GetEntities(entities);

        foreach (GameEntity e in entities)
        {
            e.isActive = false;

            // Monsters without a spawner reference are only marked inactive here.
            if(e.isMonster && e.hasSpawnerRef) {
                // deactivating for quests causes them to regen, if quest not done yet - just despawn it
                if(e.spawnerRef.value.isActive) {
                    e.unitViewController.value.Deactivate(0.5f, false);
                } else {
                    // The despawn command hands the unit to DespawnUnitSystem, which lowers the
                    // spawner's spawnedCount.
                    e.ReplaceDespawnCommand(0.5f);
                }
            }

            if(e.isNPC) {
                e.unitViewController.value.Deactivate(0.5f, false);
            }

            e.isToBeDeactivated = false;
        }
    }
}
