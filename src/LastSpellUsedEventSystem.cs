/*
 * Tells an entity's listeners which spell entity it last used whenever LastSpellUsed is added,
 * passing the spellEntity field rather than the component itself.
 */
using System.Collections.Generic;
using Entitas;

public sealed class LastSpellUsedEventSystem : ReactiveSystem<GameEntity> {

    readonly List<ILastSpellUsedListener> _listenerBuffer;

    public LastSpellUsedEventSystem(Contexts contexts) : base(contexts.game) {
        _listenerBuffer = new List<ILastSpellUsedListener>();
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.LastSpellUsed.Added());
    }

    protected override bool Filter(GameEntity entity) {
        // Both conditions must still hold when the batch runs; an entity that lost the component
        // before then is dropped.
        return entity.hasLastSpellUsed && entity.hasLastSpellUsedListener;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            var component = e.lastSpellUsed;
            _listenerBuffer.Clear();
            // Cleared and refilled for each entity.
            _listenerBuffer.AddRange(e.lastSpellUsedListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnLastSpellUsed(e, component.spellEntity);
            }
        }
    }
}
