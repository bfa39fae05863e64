/*
 * Notifies global listeners whenever an input entity's InputSystemType is added or replaced.
 * Filter drops entities that lost the component again before Execute runs. Each changed entity is
 * then passed, with its value, to every listener held by every entity in the listener group.
 */
using System.Collections.Generic;
using Entitas;

public sealed class AnyInputSystemTypeEventSystem : ReactiveSystem<InputEntity> {

    readonly IGroup<InputEntity> _listeners;
    readonly List<InputEntity> _entityBuffer;
    readonly List<IAnyInputSystemTypeListener> _listenerBuffer;

    public AnyInputSystemTypeEventSystem(Contexts contexts) : base(contexts.input) {
        _listeners = contexts.input.GetGroup(InputMatcher.AnyInputSystemTypeListener);
        _entityBuffer = new List<InputEntity>();
        _listenerBuffer = new List<IAnyInputSystemTypeListener>();
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputSystemType.Added());
    }

    protected override bool Filter(InputEntity entity) {
        return entity.hasInputSystemType;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {
            var component = e.inputSystemType;
            // GetEntities refills the reused buffer with the group's current members instead of
            // allocating a new array.
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // Copying the listeners first keeps iteration valid if a callback adds or removes
                // listeners.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyInputSystemTypeListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyInputSystemType(e, component.value);
                }
            }
        }
    }
}
