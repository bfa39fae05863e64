/*
 * Calls every IHealthListener on a game entity with that entity and its new health value whenever
 * Health is set.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class HealthEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IHealthListener> _listenerBuffer;

    public HealthEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IHealthListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // In Entitas a replace also counts as an add for a group, so ReplaceHealth triggers this
        // as well as AddHealth.
        return context.CreateCollector(GameMatcher.Health.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasHealth && entity.hasHealthListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.health;
            // The shared buffer is refilled per entity, so callbacks that add or remove listeners
            // take effect only on the next run.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.healthListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnHealth(e, component.value);
            }
        }
    }
}
