/*
 * Marks spawner entities as grid elements when their Spawner component is collected.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CreateUnitSpawnerSystem : ReactiveSystem<GameEntity>
{
    public CreateUnitSpawnerSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            entity.isGridElement = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // The filter drops spawners that are already marked by the time the system runs, so each
        // is processed while still unmarked.
        return entity.hasSpawner && !entity.isGridElement;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Spawner));
    }
}
