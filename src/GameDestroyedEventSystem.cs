/*
 * Tells an entity's destroyed listeners that it has gained the Destroyed flag.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class GameDestroyedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IGameDestroyedListener> _listenerBuffer;

    public GameDestroyedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IGameDestroyedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        // Listeners are called in the execute pass, while DestroyDestroyedGameSystem destroys
        // flagged entities in the cleanup pass. So, with execute run before cleanup, the entity is
        // still whole inside OnDestroyed.
        return context.CreateCollector(GameMatcher.Destroyed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.isDestroyed && entity.hasGameDestroyedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.gameDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDestroyed(e);
            }
        }
    }
}
