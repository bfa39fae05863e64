/*
 * Notifies each listener stored on a game-state entity when a GameMode component is added to it,
 * passing the entity and the new mode.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;

public sealed class GameModeEventSystem : ReactiveSystem<GameStateEntity> {

    /// <summary>
    /// Reused on every Execute call, so notifying does not allocate a new list each time.
    /// </summary>
    readonly List<IGameModeListener> _listenerBuffer;

    public GameModeEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGameModeListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.GameMode.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Entities collected earlier may have lost either component by the time Execute runs.
        return entity.hasGameMode && entity.hasGameModeListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gameMode;
            // Looping over a copy keeps the loop unaffected if a listener changes the entity's
            // listener collection during its callback.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameModeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGameMode(e, component.value);
            }
        }
    }
}
