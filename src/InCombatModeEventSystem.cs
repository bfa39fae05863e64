/*
 * Notifies every listener registered on a game entity when the entity gains the InCombatMode flag,
 * calling OnInCombatMode once per listener for each collected entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class InCombatModeEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IInCombatModeListener> _listenerBuffer;

    public InCombatModeEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IInCombatModeListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.InCombatMode.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Checked again at execution because the flag may have been removed before this system
        // runs; entities without listeners are skipped.
        return entity.isInCombatMode && entity.hasInCombatModeListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.inCombatModeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInCombatMode(e);
            }
        }
    }
}
