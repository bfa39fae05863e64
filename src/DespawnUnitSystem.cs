/*
 * Reacts to units that receive a despawn command. It marks them inactive and frees their spawner
 * slot. It then deactivates and releases the view over the command's duration and flags the unit
 * despawned, which DestroyUnitSystem turns into destruction.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DespawnUnitSystem : ReactiveSystem<GameEntity>
{
    public DespawnUnitSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            e.isActive = false;

            if(e.hasSpawnerRef) {
                // Only spawnedCount drops, so a later activation spawns a replacement:
                // currentCount 3 and spawnedCount 2 give one new monster.
                e.spawnerRef.value.spawner.spawnedCount--;
            }

            UnitViewController vc = e.unitViewController.value;
            vc.Deactivate(e.despawnCommand.duration, true);
            e.RemoveUnitViewController();
            e.isGridElement = false;
            e.isDespawned = true;
            // The command is removed last because its duration is read above.
            e.RemoveDespawnCommand();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUnit && entity.hasDespawnCommand;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Unit, GameMatcher.DespawnCommand));
    }
}
