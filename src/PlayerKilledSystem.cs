using System.Collections.Generic;
using Entitas;

/// <summary>
/// Lays a killed player down and stands a revived one up, through the Die and Wake triggers that
/// ResetGameStateSystem clears. PlayDeathAnimation is the monsters' death: it turns the hitbox off
/// for good and plays the monster death sound. The die state sets DieAnimEnded, after which
/// PlayerReviveSystem counts the revive and UpdateGameStateSystem ends the game once both players
/// are down.
/// </summary>
public sealed class PlayerKilledSystem : ReactiveSystem<GameEntity>
{
    public PlayerKilledSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(
            GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.Killed).Added(),
            GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.Revived).Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isPlayerControlled && entity.hasUnitViewController;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // Revived is cleared at cleanup, so a player collected by it is told apart by no
            // longer being killed.
            int trigger = e.isKilled ? Constants.AnimatorHash.DieTrigger : Constants.AnimatorHash.WakeTrigger;
            e.unitViewController.value.SetAnimatorTrigger(trigger);
        }
    }
}
