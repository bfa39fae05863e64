/*
 * Tells listeners on a framework entity when its TransitionEnterEnded flag is set. The collector
 * records entities whose flag was turned on, Filter confirms the flag is still set and that
 * listeners exist, and Execute calls each listener with the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TransitionEnterEndedEventSystem : ReactiveSystem<FrameworkEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<ITransitionEnterEndedListener> _listenerBuffer;

    public TransitionEnterEndedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<ITransitionEnterEndedListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.TransitionEnterEnded.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // Turning the flag off after collection drops the entity here, so no stale notice is sent.
        return entity.isTransitionEnterEnded && entity.hasTransitionEnterEndedListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners are called from this copy, so any that change the entity's listener
            // collection do not disturb the loop.
            _listenerBuffer.AddRange(e.transitionEnterEndedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionEnterEnded(e);
            }
        }
    }
}
