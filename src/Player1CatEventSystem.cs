/*
 * Notifies a game-state entity's listeners through OnPlayer1Cat when the Player1Cat flag is set on
 * it, with one call per buffered listener.
 */
using System.Collections.Generic;
using Entitas;

public sealed class Player1CatEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IPlayer1CatListener> _listenerBuffer;

    public Player1CatEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IPlayer1CatListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Player1Cat.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // If the flag is gone again when the system runs, or the entity has no listener component,
        // the entity is ignored.
        return entity.isPlayer1Cat && entity.hasPlayer1CatListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.player1CatListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayer1Cat(e);
            }
        }
    }
}
