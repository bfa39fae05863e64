/*
 * Advances every active spike trap each frame through its DoUpdate, except while the pause flags
 * equal Half.
 */
using System;
using UnityEngine;
using Entitas;

public class SpikeTrapUpdateSystem : IExecuteSystem
{
    readonly GameContext game;
    readonly GameStateContext gameState;

    readonly IGroup<GameEntity> activeTraps;

    public SpikeTrapUpdateSystem(Contexts contexts)
    {
        game = contexts.game;
        gameState = contexts.gameState;
        activeTraps = game.GetGroup(GameMatcher.SpikeTrap);
    }

    public void Execute()
    {
        // Only an exact Half match skips the update; any other pause value, including Half
        // combined with other flags, still runs the traps.
        if (gameState.pause.flags == PauseFlags.Half) return;

        foreach (var entity in activeTraps)
        {
            var trap = entity.spikeTrap.value;
            trap.DoUpdate();
        }
    }
}
