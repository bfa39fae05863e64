/*
 * Notifies a game entity's spawn listeners through OnSpawned when the Spawned flag is added,
 * passing only the entity because the flag holds no data.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SpawnedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<ISpawnedListener> _listenerBuffer;

    public SpawnedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ISpawnedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Spawned.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Checked again at execution, as the flag or the listener component may be gone by then.
        return entity.isSpawned && entity.hasSpawnedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // The reused buffer is refilled for each entity.
            _listenerBuffer.AddRange(e.spawnedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpawned(e);
            }
        }
    }
}
