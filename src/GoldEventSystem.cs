/*
 * Passes an entity's gold value to its gold listeners once the Gold component is collected as
 * added; the reactive base gathers entities through GetTrigger, then runs Filter and Execute on
 * them.
 */
using System.Collections.Generic;
using Entitas;
using CatQuest.Data;
using UnityEngine;

public sealed class GoldEventSystem : ReactiveSystem<GameStateEntity> {

    readonly List<IGoldListener> _listenerBuffer;

    public GoldEventSystem(Contexts contexts) : base(contexts.gameState) {
        _listenerBuffer = new List<IGoldListener>();
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.Gold.Added());
    }

    /// <summary>
    /// Rechecked because the entity may have lost Gold or its listeners since it was collected.
    /// </summary>
    protected override bool Filter(GameStateEntity entity) {
        return entity.hasGold && entity.hasGoldListener;
    }

    protected override void Execute(List<GameStateEntity> entities) {
        foreach (var e in entities) {
            var component = e.gold;
            // Copied first, so a listener that changes the listener list inside OnGold does not
            // break the loop.
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.goldListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnGold(e, component.value);
            }
        }
    }
}
