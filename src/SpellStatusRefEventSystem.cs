/*
 * Tells listeners on a game entity when a SpellStatusRef component is added to it, passing the
 * component's entries. The collector gathers those entities, Filter rechecks them, and Execute
 * then calls every listener on each entity that passes.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SpellStatusRefEventSystem : ReactiveSystem<GameEntity> {

    /// <summary>
    /// Reused for every entity and call instead of allocating a new list each time.
    /// </summary>
    readonly List<ISpellStatusRefListener> _listenerBuffer;

    public SpellStatusRefEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ISpellStatusRefListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.SpellStatusRef.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // The component may have been removed after it was collected, so it is checked again here.
        // Entities without listeners are skipped.
        return entity.hasSpellStatusRef && entity.hasSpellStatusRefListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var spellStatusRef = e.spellStatusRef;
            _listenerBuffer.Clear();
            // Looping over a copy lets a listener change the entity's listener collection during
            // its callback without disturbing this loop.
            _listenerBuffer.AddRange(e.spellStatusRefListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellStatusRef(e, spellStatusRef.entries);
            }
        }
    }
}
