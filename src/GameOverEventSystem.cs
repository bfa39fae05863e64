/*
 * Calls each game-over listener of a game-state entity when a GameOver component is added to it.
 * The call passes the entity and the component's value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class GameOverEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IGameOverListener> _listenerBuffer;

    public GameOverEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGameOverListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.GameOver.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Both components are checked again because either may be gone between collection and
        // Execute.
        return entity.hasGameOver && entity.hasGameOverListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gameOver;
            // The listeners are copied first, so a listener that adds or removes listeners during
            // its callback does not change the list being enumerated.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameOverListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGameOver(e, component.value);
            }
        }
    }
}
