/*
 * Calls every destroyed-listener on a game-state entity once the Destroyed flag is added to it,
 * passing that entity.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class GameStateDestroyedEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IGameStateDestroyedListener> _listenerBuffer;

    public GameStateDestroyedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGameStateDestroyedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Destroyed.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Destroyed is a flag tested directly; an entity without a listener component is skipped,
        // not an error.
        return entity.isDestroyed && entity.hasGameStateDestroyedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // The one buffer is cleared for each entity, so one entity's listeners are never
            // called for the next entity.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameStateDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
