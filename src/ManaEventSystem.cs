/*
 * Reports each Mana value added to a game entity to the entity's mana listeners, with one OnMana
 * call per listener per collected entity.
 */
using System.Collections.Generic;
using Entitas;

public sealed class ManaEventSystem : ReactiveSystem<GameEntity> {

    readonly List<IManaListener> _listenerBuffer;

    public ManaEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<IManaListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Mana.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // An entity that has dropped Mana, or has no ManaListener, by the time this runs produces
        // no calls.
        return entity.hasMana && entity.hasManaListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.mana;
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.manaListener.value);
            foreach (var listener in _listenerBuffer) {
                // Each listener gets the value read before the loop.
                listener.OnMana(e, component.value);
            }
        }
    }
}
