/*
 * Reacts whenever an input system type is set on an input entity. For each collected entity it
 * looks up the player with id 0 and passes over touch input.
 */
using System.Collections.Generic;
using Entitas;

public class ChangeBehaviourWithInputSystemTypeSystem : ReactiveSystem<InputEntity>
{
    Contexts contexts;

    public ChangeBehaviourWithInputSystemTypeSystem(Contexts contexts) : base(contexts.input)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            var playerEntity = contexts.game.GetEntityWithPlayerId(0);

            if (e.inputSystemType.value == InputSystemType.Touch) 
            {
                continue;
            }
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return true;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        // Collects entities when the input system type is added or replaced.
        return context.CreateCollector(InputMatcher.InputSystemType);
    }
}
