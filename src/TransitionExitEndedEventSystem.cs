/*
 * Tells listeners on a framework entity when its TransitionExitEnded flag is set. The collector
 * gathers entities whose flag was turned on, Filter confirms the flag and listeners are still
 * there, and Execute calls every listener with the entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class TransitionExitEndedEventSystem : ReactiveSystem<FrameworkEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<ITransitionExitEndedListener> _listenerBuffer;

    public TransitionExitEndedEventSystem(Contexts contexts) : base(contexts.framework) {
        _listenerBuffer = new List<ITransitionExitEndedListener>();
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.TransitionExitEnded.Added());
    }

    protected override bool Filter(FrameworkEntity entity) {
        // The flag may have been cleared after collection, so it is checked again here.
        return entity.isTransitionExitEnded && entity.hasTransitionExitEndedListener;
    }

    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners run from this copy, so a callback that changes the entity's listener
            // collection cannot break the loop.
            _listenerBuffer.AddRange(e.transitionExitEndedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnTransitionExitEnded(e);
            }
        }
    }
}
