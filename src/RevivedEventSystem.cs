/*
 * Calls OnRevived on every listener of a game entity that has just been flagged Revived, handling
 * one collected entity at a time.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RevivedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IRevivedListener> _listenerBuffer;

    public RevivedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IRevivedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Revived.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // An entity whose flag is cleared before this runs, or that has no listeners, gets no
        // callback.
        return entity.isRevived && entity.hasRevivedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.revivedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRevived(e);
            }
        }
    }
}
