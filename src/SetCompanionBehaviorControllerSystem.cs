/*
 * Gives an entity the companion behavior when it is flagged as an AI player, and takes that
 * behavior away when the flag is removed.
 */
using System.Collections.Generic;
using Entitas;

public class SetCompanionBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public SetCompanionBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            if (e.isAIPlayer)
            {
                // Replacing works whether or not the entity already has a behavior, and it swaps
                // in the companion tree.
                e.ReplaceAIBehavior(contexts.config.gameConfig.value.companionBehaviour);
            }
            else if (e.hasAIBehavior &&
                     e.aIBehavior.externalBehavior == contexts.config.gameConfig.value.companionBehaviour)
            {
                // Only the companion behavior is removed, so a behavior assigned elsewhere, such
                // as the player behavior for touch input, is kept.
                e.RemoveAIBehavior();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AIPlayer.AddedOrRemoved());
    }
}
