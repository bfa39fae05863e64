/*
 * Calls OnObtainedRemoved on an entity's removed-listeners after the Obtained flag is taken off a
 * game-state entity; it is the counterpart of ObtainedEventSystem.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ObtainedRemovedEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IObtainedRemovedListener> _listenerBuffer;

    public ObtainedRemovedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IObtainedRemovedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Obtained.Removed());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Requires the flag to still be absent, so an entity that was un-flagged and then
        // re-flagged before execution raises nothing.
        return !entity.isObtained && entity.hasObtainedRemovedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.obtainedRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnObtainedRemoved(e);
            }
        }
    }
}
