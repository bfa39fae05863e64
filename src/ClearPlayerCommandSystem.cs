/*
 * During cleanup, removes interact, attack and roll commands from player-controlled entities once
 * the current time passes each command's lifetime. Until then, a command persists across frames.
 */
using Entitas;
using UnityEngine;

public class ClearPlayerCommandSystem : ICleanupSystem
{
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> group;

    public ClearPlayerCommandSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        group = contexts.game.GetGroup(GameMatcher.PlayerControlled);
    }

    public void Cleanup()
    {
        var time = frameworkContext.timeService.value.time;

        foreach (GameEntity e in group)
        {
            // Lifetime is an absolute time; a command whose lifetime equals the current time
            // survives this cleanup.
            if(e.hasInteractCommand && time > e.interactCommand.lifetime) {
                e.RemoveInteractCommand();
            }

            if(e.hasAttackCommand && time > e.attackCommand.lifetime) {
                e.RemoveAttackCommand();
            }

            if(e.hasRollCommand && time > e.rollCommand.lifetime) {
                e.RemoveRollCommand();
            }
        }
    }
}
