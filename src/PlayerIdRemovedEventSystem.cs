/*
 * Calls OnPlayerIdRemoved on an entity's removed-listeners after its PlayerId component is
 * removed; no id is passed because the component no longer exists.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerIdRemovedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IPlayerIdRemovedListener> _listenerBuffer;

    public PlayerIdRemovedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IPlayerIdRemovedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.PlayerId.Removed());
    }

    protected override bool Filter(GameEntity entity) {
        // An entity given a new PlayerId before this runs is skipped, as is one without the
        // removed-listener component.
        return !entity.hasPlayerId && entity.hasPlayerIdRemovedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.playerIdRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnPlayerIdRemoved(e);
            }
        }
    }
}
