/*
 * Passes the equipped cat and dog spells to each listener on a game-state entity after its
 * equipped-spells component is added or replaced.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;

public sealed class EquippedSpellsEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IEquippedSpellsListener> _listenerBuffer;

    public EquippedSpellsEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IEquippedSpellsListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.EquippedSpells.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasEquippedSpells && entity.hasEquippedSpellsListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.equippedSpells;
            // One buffer serves every entity in the batch and is cleared for each one, so an
            // entity's listeners never get another entity's event.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.equippedSpellsListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnEquippedSpells(e, component.catSpells, component.dogSpells);
            }
        }
    }
}
