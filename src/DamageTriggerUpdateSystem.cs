/*
 * Each frame, calls DoUpdate on every damage trigger in the game context, except while the pause
 * flags equal Half.
 */
using Entitas;

public class DamageTriggerUpdateSystem : IExecuteSystem
{
    GameContext game;
    GameStateContext gameState;
    readonly IGroup<GameEntity> activeDamageTriggers;

    public DamageTriggerUpdateSystem(Contexts contexts)
    {
        game = contexts.game;
        gameState = contexts.gameState;
        activeDamageTriggers = game.GetGroup(GameMatcher.DamageTrigger);
    }

    public void Execute()
    {
        // Only an exact match with Half skips the update; any other value, including a combination
        // containing Half, lets triggers run.
        if(gameState.pause.flags == PauseFlags.Half) {
            return;
        }
        foreach (GameEntity e in activeDamageTriggers)
        {
            DamageTrigger trigger = e.damageTrigger.value;
            trigger.DoUpdate();
       }
    }
}
