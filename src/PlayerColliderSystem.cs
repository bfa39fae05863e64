/*
 * Whenever a player id is added, or the AIPlayer flag is added or removed, updates the player
 * collider on the entity's view controller. The collider is enabled for entities not flagged
 * AIPlayer and disabled for AI players.
 */
using System.Collections.Generic;
using Entitas;

public class PlayerColliderSystem : ReactiveSystem<GameEntity>
{
    public PlayerColliderSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            if(entity.hasUnitViewController) {
                entity.unitViewController.value.SetPlayerColliderActive(!entity.isAIPlayer);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Every collected entity is accepted here; entities without a view controller are skipped
        // in Execute instead.
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.PlayerId.Added(),
                                       GameMatcher.AIPlayer.AddedOrRemoved());
    }
}
