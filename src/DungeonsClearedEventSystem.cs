/*
 * Passes the dungeons-cleared value to each listener on a game-state entity when that component is
 * added or replaced.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class DungeonsClearedEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IDungeonsClearedListener> _listenerBuffer;

    public DungeonsClearedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IDungeonsClearedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.DungeonsCleared.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasDungeonsCleared && entity.hasDungeonsClearedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // The value is read when the system runs. If it was replaced twice since the last run,
            // for example with 2 and then 3, listeners get only 3.
            var component = e.dungeonsCleared;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.dungeonsClearedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnDungeonsCleared(e, component.value);
            }
        }
    }
}
