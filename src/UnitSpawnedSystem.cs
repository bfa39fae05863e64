using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// This system tells the unit's spawner that a unit has spawned, incrementing the count of spawned units
/// </summary>
public class UnitSpawnedSystem : ReactiveSystem<GameEntity>
{
    public UnitSpawnedSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Only units created by a spawner have a reference to one; other spawned units are
            // ignored.
            if (e.hasSpawnerRef)
            {
                e.spawnerRef.value.spawner.spawnedCount++;
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isSpawned;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawned));
    }
}
