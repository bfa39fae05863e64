/*
 * When a monster enters combat mode, starts its roll timer at a random value from 4 to 8.
 * UpdateAIStateSystem then counts the timer down by deltaTime.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MonsterEnterCombatSystem : ReactiveSystem<GameEntity>
{
    public MonsterEnterCombatSystem(Contexts contexts) : base(contexts.game)
    {}

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.aIState.rollTimer = Random.Range(4f, 8f);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Both flags are checked again because either could be removed between collection and
        // Execute.
        return entity.isMonster && entity.isInCombatMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.InCombatMode));
    }
}
