/*
 * Passes the equipped items for cat and dog to the listeners on a game-state entity when its
 * equipped-items component is added or replaced.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;

public sealed class EquippedItemsEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IEquippedItemsListener> _listenerBuffer;

    public EquippedItemsEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IEquippedItemsListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.EquippedItems.Added());
    }

    protected override bool Filter(GameStateEntity entity) {
        return entity.hasEquippedItems && entity.hasEquippedItemsListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.equippedItems;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.equippedItemsListener.value);
            foreach (var listener in _listenerBuffer) {
                // The cat and dog items arrive in one call, so a listener gets both sides together
                // even when only one of them changed.
                listener.OnEquippedItems(e, component.cat, component.dog);
            }
        }
    }
}
