/*
 * Passes each RangedWeaponHPReduction added to a game entity to its listeners, giving
 * OnRangedWeaponHPReduction the entity and the component's percentage field.
 */
using System.Collections.Generic;
using Entitas;

public sealed class RangedWeaponHPReductionEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IRangedWeaponHPReductionListener> _listenerBuffer;

    public RangedWeaponHPReductionEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IRangedWeaponHPReductionListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.RangedWeaponHPReduction.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // The component and the listener component must both exist when the batch runs; otherwise
        // that entity gets no callback.
        return entity.hasRangedWeaponHPReduction && entity.hasRangedWeaponHPReductionListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // Read once, so every listener sees the same percentage.
            var component = e.rangedWeaponHPReduction;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.rangedWeaponHPReductionListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnRangedWeaponHPReduction(e, component.percentage);
            }
        }
    }
}
