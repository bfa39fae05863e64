/*
 * Tells the listeners an entity registers on itself when its AttackAnimationTime is added or
 * replaced, passing the entity and the new value. Filter rechecks both the component and the
 * listener component, so entities that lost either before Execute are skipped.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class AttackAnimationTimeEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IAttackAnimationTimeListener> _listenerBuffer;

    public AttackAnimationTimeEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IAttackAnimationTimeListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AttackAnimationTime.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasAttackAnimationTime && entity.hasAttackAnimationTimeListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.attackAnimationTime;
            // The listener list is copied so callbacks can add or remove listeners without
            // disturbing this loop.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.attackAnimationTimeListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnAttackAnimationTime(e, component.value);
            }
        }
    }
}
