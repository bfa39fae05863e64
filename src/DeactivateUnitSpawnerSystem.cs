/*
 * Reacts to spawner entities flagged ToBeDeactivated by marking them inactive and clearing the
 * flag. This system does not touch the units those spawners created.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DeactivateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public DeactivateUnitSpawnerSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            entity.isActive = false;
            entity.isToBeDeactivated = false;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // The filter checks the flag again, because it may have been cleared between collection
        // and execution.
        return entity.hasSpawner && entity.isToBeDeactivated;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner, GameMatcher.ToBeDeactivated));
    }
}
