/*
 * Passes a game-state entity's environment value to each of its environment listeners after that
 * component is added or replaced.
 */
using System.Collections.Generic;
using Entitas;
using CQ2;

public sealed class EnvironmentEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IEnvironmentListener> _listenerBuffer;

    public EnvironmentEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IEnvironmentListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Environment.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Both components are checked again because either may have been removed after the
        // collector took the entity. Without the listener component, the read below would throw.
        return entity.hasEnvironment && entity.hasEnvironmentListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.environment;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.environmentListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEnvironment(e, component.value);
            }
        }
    }
}
