/*
 * When an entity's AIBehavior is removed, stops the controller it holds, hands that controller
 * back to its pool and removes the component.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class RemoveAIBehaviorSystem : ReactiveSystem<GameEntity>
{
    public RemoveAIBehaviorSystem(Contexts contexts) : base(contexts.game)
    {}

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.hasBehaviorTreeController)
            {
                e.behaviorTreeController.value.DisableBehavior();
                // Destroy clears isInUse, which is what lets the pool hand this controller out
                // again.
                e.behaviorTreeController.value.Destroy();
                e.RemoveBehaviorTreeController();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Entities without a controller pass the filter but are skipped by the check in Execute.
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AIBehavior.Removed());
    }
}
