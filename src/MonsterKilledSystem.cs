using System.Collections.Generic;
using Entitas;

/// <summary>
/// Starts the death of each killed monster. The death animation sets DieAnimEnded when it is done,
/// and DestroyUnitSystem then plays the effects, spawns the drops and destroys the monster.
/// </summary>
public sealed class MonsterKilledSystem : ReactiveSystem<GameEntity>
{
    public MonsterKilledSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.Killed));
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isMonster && entity.isKilled && entity.hasUnitViewController;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.unitViewController.value.PlayDeathAnimation();
        }
    }
}
