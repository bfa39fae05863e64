using Entitas;
using System.Collections.Generic;

/// <summary>
/// Holds a hit unit's animator at the hit stop speed while it has frames left, counting one off
/// each frame; with none left the speed goes back to 1 and the component goes.
/// </summary>
public sealed class HitStopSystem : IExecuteSystem
{
    readonly ConfigContext configContext;
    readonly IGroup<GameEntity> group;
    readonly List<GameEntity> entities = new List<GameEntity>();

    public HitStopSystem(Contexts contexts)
    {
        configContext = contexts.config;
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.HitStop));
    }

    public void Execute()
    {
        group.GetEntities(entities);
        foreach (var e in entities)
        {
            if (e.hitStop.remainingFrames > 0)
            {
                e.unitViewController.value.SetAnimatorSpeed(configContext.gameConfig.value.hitStopAnimatorSpeed);
                e.hitStop.remainingFrames--;
            }
            else
            {
                e.unitViewController.value.SetAnimatorSpeed(1f);
                e.RemoveHitStop();
            }
        }
    }
}
