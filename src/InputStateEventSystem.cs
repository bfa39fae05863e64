/*
 * Forwards each new InputState value on an input entity to that entity's listeners, passing the
 * entity and the component's value to OnInputState.
 */
using System.Collections.Generic;
using Entitas;

public sealed class InputStateEventSystem : ReactiveSystem<InputEntity> {

    readonly List<IInputStateListener> _listenerBuffer;

    public InputStateEventSystem(Contexts contexts) : base(contexts.input) {
        _listenerBuffer = new List<IInputStateListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputState.Added());
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputState && entity.hasInputStateListener;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {
            // Fetched once per entity, so every listener below gets this same value.
            var component = e.inputState;
            _listenerBuffer.Clear();
            // A fresh copy for each entity keeps callbacks that add or remove listeners from
            // affecting the loop.
            _listenerBuffer.AddRange(e.inputStateListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnInputState(e, component.value);
            }
        }
    }
}
