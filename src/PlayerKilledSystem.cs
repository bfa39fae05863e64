using System.Collections.Generic;
using Entitas;

/// <summary>
/// Lays a killed player down and stands a revived one up. The death animation sets DieAnimEnded,
/// after which PlayerReviveSystem counts the revive and UpdateGameStateSystem ends the game once
/// both players are down.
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
            if (e.isKilled)
            {
                e.unitViewController.value.PlayDeathAnimation();
            }
            else
            {
                // Revived is cleared at cleanup, so a player collected by it is told apart by no
                // longer being killed.
                e.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
            }
        }
    }
}
