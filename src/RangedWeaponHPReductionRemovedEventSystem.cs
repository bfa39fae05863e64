/*
 * Calls OnRangedWeaponHPReductionRemoved on an entity's removed-listeners after the
 * RangedWeaponHPReduction component is taken off a game entity; only the entity is passed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RangedWeaponHPReductionRemovedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IRangedWeaponHPReductionRemovedListener> _listenerBuffer;

    public RangedWeaponHPReductionRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IRangedWeaponHPReductionRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.RangedWeaponHPReduction.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // Skipped when the component was added back before execution or when no removed-listener
        // component is present.
        return !entity.hasRangedWeaponHPReduction && entity.hasRangedWeaponHPReductionRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Copying the listeners lets callbacks change the listener set without breaking this
            // loop.
            _listenerBuffer.AddRange(e.rangedWeaponHPReductionRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRangedWeaponHPReductionRemoved(e);
            }
        }
    }
}
