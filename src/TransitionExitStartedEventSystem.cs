/*
 * Tells listeners on a framework entity when its TransitionExitStarted flag is set. Entities are
 * collected when the flag is turned on, Filter checks that the flag is still set and that
 * listeners exist, and Execute calls each listener with the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TransitionExitStartedEventSystem : ReactiveSystem<FrameworkEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<ITransitionExitStartedListener> _listenerBuffer;

    public TransitionExitStartedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<ITransitionExitStartedListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.TransitionExitStarted.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // Entities whose flag was turned off after collection, or that have no listener, are
        // skipped.
        return entity.isTransitionExitStarted && entity.hasTransitionExitStartedListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Iterating this copy protects the loop if a callback changes the entity's listener
            // collection.
            _listenerBuffer.AddRange(e.transitionExitStartedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionExitStarted(e);
            }
        }
    }
}
