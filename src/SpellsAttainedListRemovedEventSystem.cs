/*
 * Tells listeners on a game state entity when its SpellsAttainedList component is removed.
 * Removals are collected, rechecked in Filter, and each listener of each remaining entity is
 * called with only the entity, because there is no longer a component value to pass.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SpellsAttainedListRemovedEventSystem : ReactiveSystem<GameStateEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<ISpellsAttainedListRemovedListener> _listenerBuffer;

    public SpellsAttainedListRemovedEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ISpellsAttainedListRemovedListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.SpellsAttainedList.Removed());
    }

    protected override bool Filter(GameStateEntity entity) {
        // Skips entities whose list was added back before this ran, and entities without a removal
        // listener.
        return !entity.hasSpellsAttainedList && entity.hasSpellsAttainedListRemovedListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Copying the listeners first means a listener that changes the entity's listener
            // collection during its callback does not break this loop.
            _listenerBuffer.AddRange(e.spellsAttainedListRemovedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellsAttainedListRemoved(e);
            }
        }
    }
}
