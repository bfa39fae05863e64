/*
 * When a player id is set on an entity, gives the player behavior to player id 0 if input is
 * touch.
 */
using System.Collections.Generic;
using Entitas;

public class SetPlayerBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public SetPlayerBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Example: with touch input, the entity with id 0 gets the behavior and the one with
            // id 1 is left alone. With non-touch input nobody gets a behavior here, and removal is
            // left to the input-type system.
            var isAI = contexts.input.inputSystemType.value == InputSystemType.Touch &&
                       e.playerId.value == 0;

            if (isAI)
            {
                e.ReplaceAIBehavior(contexts.config.gameConfig.value.playerBehaviour);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasPlayerId;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.PlayerId));
    }
}
