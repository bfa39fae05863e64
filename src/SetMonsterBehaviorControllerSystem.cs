/*
 * Assigns the monster behavior once a monster has a unit view controller; AddAIBehaviorSystem then
 * turns that behavior into a running tree.
 */
using System.Collections.Generic;
using Entitas;

public class SetMonsterBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
    Contexts contexts;

    public SetMonsterBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.AddAIBehavior(contexts.config.gameConfig.value.monsterBehaviour);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Skipping entities that already have a behavior keeps AddAIBehavior from throwing when
        // the view controller is replaced.
        return entity.isMonster && entity.hasUnitViewController && !entity.hasAIBehavior;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher
            .AllOf(GameMatcher.Monster, GameMatcher.UnitViewController));
    }
}
