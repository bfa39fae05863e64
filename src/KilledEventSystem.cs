/*
 * Calls OnKilled on each listener of a game entity once the Killed flag is set, skipping entities
 * that have lost the flag or have no listeners by execution time.
 */
using System.Collections.Generic;
using Entitas;

public sealed class KilledEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IKilledListener> _listenerBuffer;

    public KilledEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IKilledListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Killed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isKilled && entity.hasKilledListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners are copied into the shared buffer so a callback may add or remove
            // listeners without disturbing iteration.
            _listenerBuffer.AddRange(e.killedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnKilled(e);
            }
        }
    }
}
