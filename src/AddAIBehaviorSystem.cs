/*
 * Turns an entity's AIBehavior into a running tree when the component is added or replaced: it
 * takes a controller from the pool registered for that external behavior, binds the controller to
 * the entity, starts it and stores it on the entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AddAIBehaviorSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public AddAIBehaviorSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Pools are looked up by the external behavior itself, so only behaviors that were
            // given a pool at startup can be assigned.
            var btcPool = contexts.framework.GetEntityWithBehaviorTreeControllerPool(e.aIBehavior.externalBehavior);
            var btc = btcPool.behaviorTreeControllerPool.pool.GetInstance();
            btc.SetGameEntity(e);
            btc.EnableBehavior();

			// Adding throws if the entity already holds a controller, which is why
			// RemoveAIBehaviorSystem runs first and releases the old one.
			e.AddBehaviorTreeController(btc);
		}
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasAIBehavior;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AIBehavior);
    }
}
