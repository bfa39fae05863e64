/*
 * Forwards each change of a GUI entity's HUDVisible value to the listeners registered on that same
 * entity, passing the entity and the new bool to each one.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class HUDVisibleEventSystem : ReactiveSystem<GUIEntity> {

    readonly List<IHUDVisibleListener> _listenerBuffer;

    public HUDVisibleEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IHUDVisibleListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.HUDVisible.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        // Entities are gathered earlier in the frame, so either component may be gone by the time
        // this runs.
        return entity.hasHUDVisible && entity.hasHUDVisibleListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var component = e.hUDVisible;
            // Listeners are copied first so that one unsubscribing during its callback doesn't
            // alter the list being iterated.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.hUDVisibleListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnHUDVisible(e, component.value);
            }
        }
    }
}
