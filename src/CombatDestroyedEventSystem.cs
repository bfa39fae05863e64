/*
 * Notifies an entity's own listeners once it is flagged Destroyed. Destroyed is a flag, so
 * listeners receive only the entity. Filter skips entities that were unflagged before Execute or
 * that registered no listener.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class CombatDestroyedEventSystem : ReactiveSystem<CombatEntity> {

    readonly List<ICombatDestroyedListener> _listenerBuffer;

    public CombatDestroyedEventSystem(Contexts contexts) : base(contexts.combat) {
        _listenerBuffer = new List<ICombatDestroyedListener>();
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) {
        return context.CreateCollector(CombatMatcher.Destroyed.Added());
    }

    protected override bool Filter(CombatEntity entity) {
        return entity.isDestroyed && entity.hasCombatDestroyedListener;
    }

    protected override void Execute(List<CombatEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Listeners are copied first, so one that removes itself during OnDestroyed does not
            // break the loop.
            _listenerBuffer.AddRange(e.combatDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
