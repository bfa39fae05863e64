/*
 * Publishes each ReviveCount value added to a game entity to the entity's listeners through
 * OnReviveCount, passing the entity and the count value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ReviveCountEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IReviveCountListener> _listenerBuffer;

    public ReviveCountEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IReviveCountListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.ReviveCount.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Both components must be present when the system runs; if either is missing, that entity
        // yields no call.
        return entity.hasReviveCount && entity.hasReviveCountListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // Fetched once for each entity.
            var component = e.reviveCount;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.reviveCountListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnReviveCount(e, component.value);
            }
        }
    }
}
