/*
 * Clears a monster's target when it is out of combat mode. This is checked when combat mode is
 * removed and when an entity becomes a monster.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MonsterExitCombatSystem : ReactiveSystem<GameEntity>
{
    public MonsterExitCombatSystem(Contexts contexts) : base(contexts.game)
    {}

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.aIState.target = null;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // A newly added monster that is already in combat mode keeps its target.
        return entity.isMonster && !entity.isInCombatMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Monster.Added(),
                                       GameMatcher.InCombatMode.Removed());
    }
}
