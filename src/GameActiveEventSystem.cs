/*
 * Tells an entity's game-active listeners that it has gained the Active flag. The flag and a
 * listener component must both still be present when the system runs.
 */
using System.Collections.Generic;
using Entitas;

public sealed class GameActiveEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IGameActiveListener> _listenerBuffer;

    public GameActiveEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IGameActiveListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Active.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isActive && entity.hasGameActiveListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // The listener list is copied, so a callback can add or remove listeners on this
            // entity while the loop runs.
            _listenerBuffer.AddRange(e.gameActiveListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnActive(e);
            }
        }
    }
}
