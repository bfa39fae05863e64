/*
 * Tells an entity's despawned listeners that it has gained the Despawned flag. The flag and a
 * listener component must both still be present when the system runs.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class DespawnedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IDespawnedListener> _listenerBuffer;

    public DespawnedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IDespawnedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Despawned.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // If the flag is set and then cleared before the run, the entity is dropped here and its
        // listeners hear nothing.
        return entity.isDespawned && entity.hasDespawnedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.despawnedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDespawned(e);
            }
        }
    }
}
