/*
 * Notifies an entity's removed-listeners when its InCombatMode flag is taken off, calling
 * OnInCombatModeRemoved for each listener; it is the counterpart of InCombatModeEventSystem.
 */
using System.Collections.Generic;
using Entitas;

public sealed class InCombatModeRemovedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IInCombatModeRemovedListener> _listenerBuffer;

    public InCombatModeRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IInCombatModeRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.InCombatMode.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Skips entities whose flag was set again before this system ran, so listeners only hear
        // of removals that still hold.
        return !entity.isInCombatMode && entity.hasInCombatModeRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Copies the listeners first, so callbacks may change the listener set during the
            // loop.
            _listenerBuffer.AddRange(e.inCombatModeRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInCombatModeRemoved(e);
            }
        }
    }
}
