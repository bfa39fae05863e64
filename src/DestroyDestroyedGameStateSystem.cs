/*
 * Destroys every game-state entity that carries the Destroyed component during each cleanup pass,
 * reading them from a group the context keeps up to date.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedGameStateSystem : ICleanupSystem {

    readonly IGroup<GameStateEntity> _group;
    readonly List<GameStateEntity> _buffer = new List<GameStateEntity>();

    public DestroyDestroyedGameStateSystem(Contexts contexts) {
        _group = contexts.gameState.GetGroup(GameStateMatcher.Destroyed);
    }

    public void Cleanup() {
        // Fills the reused buffer with a copy of the group first, because destroying an entity
        // removes it from the live group.
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
