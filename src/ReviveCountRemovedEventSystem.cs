/*
 * Tells an entity's removed-listeners through OnReviveCountRemoved that its ReviveCount component
 * has been removed; only the entity is passed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ReviveCountRemovedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IReviveCountRemovedListener> _listenerBuffer;

    public ReviveCountRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IReviveCountRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ReviveCount.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Requires the component to still be missing, so a count removed and re-added before
        // execution raises nothing here.
        return !entity.hasReviveCount && entity.hasReviveCountRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners are copied so callbacks can change the listener set during the loop.
            _listenerBuffer.AddRange(e.reviveCountRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnReviveCountRemoved(e);
            }
        }
    }
}
