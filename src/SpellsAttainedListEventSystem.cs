/*
 * Hands the SpellsAttainedList value on a game-state entity to its listeners whenever the
 * component is added, calling OnSpellsAttainedList with the entity and that value.
 */
using System.Collections.Generic;
using Entitas;

public sealed class SpellsAttainedListEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<ISpellsAttainedListListener> _listenerBuffer;

    public SpellsAttainedListEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<ISpellsAttainedListListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.SpellsAttainedList.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasSpellsAttainedList && entity.hasSpellsAttainedListListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            // Captured before the loop, so each listener is passed the value from this same
            // component.
            var component = e.spellsAttainedList;
            _listenerBuffer.Clear();
            // Buffered so a listener that adds or removes listeners during its callback does not
            // disturb this pass.
            _listenerBuffer.AddRange(e.spellsAttainedListListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnSpellsAttainedList(e, component.value);
            }
        }
    }
}
