/*
 * Pushes a new Level value on a game-state entity to its level listeners, reading the value once
 * and handing it with the entity to OnLevel.
 */
using System.Collections.Generic;
using Entitas;

public sealed class LevelEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<ILevelListener> _listenerBuffer;

    public LevelEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ILevelListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Level.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasLevel && entity.hasLevelListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.level;
            _listenerBuffer.Clear();
            // The buffer is a single field reused for every entity, so it is cleared before each
            // refill.
            _listenerBuffer.AddRange(e.levelListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnLevel(e, component.value);
            }
        }
    }
}
