/*
 * Sends each PlayerId assigned to a game entity to that entity's listeners, passing the entity and
 * the id value to OnPlayerId.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerIdEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IPlayerIdListener> _listenerBuffer;

    public PlayerIdEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IPlayerIdListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.PlayerId.Added());
    }

    protected override bool Filter(GameEntity entity) {
        return entity.hasPlayerId && entity.hasPlayerIdListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            // Captured before the listeners run, so all of them receive the id as read at this
            // point.
            var component = e.playerId;
            _listenerBuffer.Clear();
            // The shared buffer is refilled for each entity.
            _listenerBuffer.AddRange(e.playerIdListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerId(e, component.value);
            }
        }
    }
}
