/*
 * Tells listeners on a framework entity when its TransitionEnterStarted flag is set. Entities are
 * collected when the flag is turned on, Filter checks again that the flag is still set and that
 * listeners exist, and Execute calls each listener with the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TransitionEnterStartedEventSystem : ReactiveSystem<FrameworkEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<ITransitionEnterStartedListener> _listenerBuffer;

    public TransitionEnterStartedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<ITransitionEnterStartedListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.TransitionEnterStarted.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // An entity whose flag was cleared after collection, or that has no listener, is skipped.
        return entity.isTransitionEnterStarted && entity.hasTransitionEnterStartedListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Calling listeners from this copy keeps the loop intact if a callback changes the
            // entity's listener collection.
            _listenerBuffer.AddRange(e.transitionEnterStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionEnterStarted(e);
            }
        }
    }
}
