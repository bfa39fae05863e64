using System.Collections.Generic;
using Entitas;

/// <summary>
/// Tells listeners on a world grid entity when its Active flag is set. Entities are collected when
/// the flag is turned on, Filter confirms the flag is still set and that listeners exist, and
/// Execute calls each listener with the entity.
/// </summary>
public sealed class WorldGridActiveEventSystem : ReactiveSystem<WorldGridEntity> {

    /// <summary>
    /// Reused for every entity and call so that no new list is allocated each time.
    /// </summary>
    readonly List<IWorldGridActiveListener> _listenerBuffer;

    public WorldGridActiveEventSystem(Contexts contexts) : base(contexts.worldGrid) {
        _listenerBuffer = new List<IWorldGridActiveListener>();
    }

    protected override ICollector<WorldGridEntity> GetTrigger(IContext<WorldGridEntity> context) {
        return context.CreateCollector(WorldGridMatcher.Active.Added());
    }

    protected override bool Filter(WorldGridEntity entity) {
        // An entity whose flag was cleared after collection is dropped here, so it sends no
        // outdated notice.
        return entity.isActive && entity.hasWorldGridActiveListener;
    }

    protected override void Execute(List<WorldGridEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            // Calling listeners from this copy keeps the loop safe from callbacks that change the
            // entity's listener collection.
            _listenerBuffer.AddRange(e.worldGridActiveListener.value);
            foreach (var listener in _listenerBuffer) {
                listener.OnActive(e);
            }
        }
    }
}
