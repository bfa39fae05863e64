/*
 * Switches player id 0 between the player behavior tree and no tree whenever the input system type
 * changes. Touch input gives the player the tree; any other input removes it.
 */
using System.Collections.Generic;
using Entitas;

public class SetPlayerBehaviorControllerForInputTypeSystem : ReactiveSystem<InputEntity>
{
    Contexts contexts;

    public SetPlayerBehaviorControllerForInputTypeSystem(Contexts contexts) : base(contexts.input)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            // The type is read from the context's unique component, not from e, so every collected
            // entity gives the same answer.
            var isTouch = contexts.input.inputSystemType.value == InputSystemType.Touch;
            var playerEntity = contexts.game.GetEntityWithPlayerId(0);
            // Nothing happens if that player does not exist yet; SetPlayerBehaviorControllerSystem
            // covers a player created later.
            if (playerEntity == null)
            {
                continue;
            }

            if (isTouch)
            {
                playerEntity.ReplaceAIBehavior(contexts.config.gameConfig.value.playerBehaviour);
            }
            else if (playerEntity.hasAIBehavior)
            {
                playerEntity.RemoveAIBehavior();
            }
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasInputSystemType;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.AllOf(InputMatcher.InputSystemType));
    }
}
