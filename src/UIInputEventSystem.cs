/*
 * Passes a newly added UIInput component's player ID and action to each listener on the same GUI
 * entity. Entities are collected when the component is added, rechecked in Filter, and then have
 * each of their listeners called.
 */
using System.Collections.Generic;
using Entitas;

public sealed class UIInputEventSystem : ReactiveSystem<GUIEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<IUIInputListener> _listenerBuffer;

    public UIInputEventSystem(Contexts contexts) : base(contexts.gUI) {
        _listenerBuffer = new List<IUIInputListener>();
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.UIInput.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        return entity.hasUIInput && entity.hasUIInputListener;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var e in entities) {
            var uIInput = e.uIInput;
            _listenerBuffer.Clear();
            // Listeners are called from this copy, so one that changes the entity's listener
            // collection does not disturb the loop.
            _listenerBuffer.AddRange(e.uIInputListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnUIInput(e, uIInput.playerID, uIInput.action);
            }
        }
    }
}
