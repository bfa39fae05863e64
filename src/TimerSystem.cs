/*
 * Counts down every updating timer in the game and combat contexts by the frame's delta time, and
 * sets TimerComplete once the remaining time is zero or less.
 */
using Entitas;
using UnityEngine;

public class TimerSystem : IExecuteSystem
{
    private IGroup<GameEntity> gameEntities;
    private IGroup<CombatEntity> combatEntities;
    
    public TimerSystem(Contexts contexts)
    {
        gameEntities = contexts.game.GetGroup(GameMatcher.Timer);
        combatEntities = contexts.combat.GetGroup(CombatMatcher.Timer);
    }

    public void Execute()
    {
        foreach (var e in gameEntities)
        {
            // Timers with update set to false are frozen and keep their current completion flag;
            // remaining time is not clamped and can go negative.
            if (!e.timer.update)
                continue;

            e.timer.remainingTime -= Time.deltaTime;
            e.isTimerComplete = e.timer.remainingTime <= 0;
        }

        foreach (var e in combatEntities)
        {
            if (!e.timer.update)
                continue;

            e.timer.remainingTime -= Time.deltaTime;
            e.isTimerComplete = e.timer.remainingTime <= 0;
        }
    }
}
