/// <summary>
/// Keeps four pieces of world-grid state as singletons in an Entitas context: a wrapper pool, the
/// grid, a layer number and an active position. Each one has an entity property that finds the
/// single entity carrying that component through a matcher group, plus a component getter, a
/// has-flag and Set, Replace and Remove methods. Set creates a new entity and refuses to make a
/// second one. Replace updates the existing entity or falls back to Set. Remove destroys the whole
/// carrying entity.
/// </summary>
public sealed class WorldGridContext : Entitas.Context<WorldGridEntity> {

    /// <summary>
    /// The 11 is the number of component slots each entity of this context gets, and 0 is the first
    /// creation index. The context info pairs the context name with the component name and type
    /// tables. The two lambdas build each entity's reference counter and the entity itself.
    /// </summary>
    public WorldGridContext() : base(11,
                                                              0,
                                                              new Entitas.ContextInfo("WorldGrid",
                                                                                          WorldGridComponentsLookup.componentNames,
                                                                                                           WorldGridComponentsLookup.componentTypes),
                                                              entity => new Entitas.UnsafeAERC(),
                                                              () => new WorldGridEntity()) {
    }

        /// <summary>
        /// GetSingleEntity returns null when no entity matches and throws when more than one does,
        /// so at most one entity may carry this component.
        /// </summary>
        public WorldGridEntity cQ1GameEntityWrapperPoolEntity { get { return GetGroup(WorldGridMatcher.CQ1GameEntityWrapperPool).GetSingleEntity(); } }
        /// <summary>
        /// Nothing checks for null here, so with no carrying entity this getter throws; check
        /// hasCQ1GameEntityWrapperPool first.
        /// </summary>
        public CQ1GameEntityWrapperPoolComponent cQ1GameEntityWrapperPool { get { return cQ1GameEntityWrapperPoolEntity.cQ1GameEntityWrapperPool; } }
        public bool hasCQ1GameEntityWrapperPool { get { return cQ1GameEntityWrapperPoolEntity != null; } }

        public WorldGridEntity SetCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
            if (hasCQ1GameEntityWrapperPool) {
                // Two carriers would break GetSingleEntity for every later lookup, so a second Set
                // is rejected.
                throw new Entitas.EntitasException("Could not set CQ1GameEntityWrapperPool!\n" + this + " already has an entity with CQ1GameEntityWrapperPoolComponent!",
                    "You should check if the context already has a cQ1GameEntityWrapperPoolEntity before setting it or use context.ReplaceCQ1GameEntityWrapperPool().");
            }
            var entity = CreateEntity();
            entity.AddCQ1GameEntityWrapperPool(newValue);
            return entity;
        }

        public void ReplaceCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
            // Replace works whether or not the entity exists: the first call goes through Set, and
            // later calls update that same entity.
            var entity = cQ1GameEntityWrapperPoolEntity;
            if (entity == null) {
                entity = SetCQ1GameEntityWrapperPool(newValue);
            } else {
                entity.ReplaceCQ1GameEntityWrapperPool(newValue);
            }
        }

        public void RemoveCQ1GameEntityWrapperPool() {
            // This destroys the whole entity, not just the component, so anything else added to it
            // goes too; with no carrier it fails on a null reference.
            cQ1GameEntityWrapperPoolEntity.Destroy();
        }

    /// <summary>
    /// The grid lookup follows the same single-entity rule: null when absent, an exception when
    /// duplicated.
    /// </summary>
    public WorldGridEntity cQ1GridEntity { get { return GetGroup(WorldGridMatcher.CQ1Grid).GetSingleEntity(); } }
    public CQ1GridComponent cQ1Grid { get { return cQ1GridEntity.cQ1Grid; } }
    public bool hasCQ1Grid { get { return cQ1GridEntity != null; } }

    /// <summary>
    /// Use Set only when the grid is known to be absent; otherwise use ReplaceCQ1Grid.
    /// </summary>
    public WorldGridEntity SetCQ1Grid(WorldGrid newValue) {
        if (hasCQ1Grid) {
            throw new Entitas.EntitasException("Could not set CQ1Grid!\n" + this + " already has an entity with CQ1GridComponent!",
                "You should check if the context already has a cQ1GridEntity before setting it or use context.ReplaceCQ1Grid().");
        }
        var entity = CreateEntity();
        entity.AddCQ1Grid(newValue);
        return entity;
    }

    public void ReplaceCQ1Grid(WorldGrid newValue) {
        var entity = cQ1GridEntity;
        if (entity == null) {
            entity = SetCQ1Grid(newValue);
        } else {
            entity.ReplaceCQ1Grid(newValue);
        }
    }

    public void RemoveCQ1Grid() {
        // As with the pool, this needs an existing grid entity and removes it entirely.
        cQ1GridEntity.Destroy();
    }

    public WorldGridEntity gridLayerEntity { get { return GetGroup(WorldGridMatcher.GridLayer).GetSingleEntity(); } }
    public GridLayerComponent gridLayer { get { return gridLayerEntity.gridLayer; } }
    public bool hasGridLayer { get { return gridLayerEntity != null; } }

    /// <summary>
    /// The layer is stored as a plain int with no range check here.
    /// </summary>
    public WorldGridEntity SetGridLayer(int newValue) {
        if (hasGridLayer) {
            throw new Entitas.EntitasException("Could not set GridLayer!\n" + this + " already has an entity with GridLayerComponent!",
                "You should check if the context already has a gridLayerEntity before setting it or use context.ReplaceGridLayer().");
        }
        var entity = CreateEntity();
        entity.AddGridLayer(newValue);
        return entity;
    }

    /// <summary>
    /// For example, ReplaceGridLayer(2) then ReplaceGridLayer(3) leaves one entity whose layer is
    /// 3.
    /// </summary>
    public void ReplaceGridLayer(int newValue) {
        var entity = gridLayerEntity;
        if (entity == null) {
            entity = SetGridLayer(newValue);
        } else {
            entity.ReplaceGridLayer(newValue);
        }
    }

    public void RemoveGridLayer() {
        gridLayerEntity.Destroy();
    }

    public WorldGridEntity worldGridActivePositionEntity { get { return GetGroup(WorldGridMatcher.WorldGridActivePosition).GetSingleEntity(); } }
    public WorldGridActivePositionComponent worldGridActivePosition { get { return worldGridActivePositionEntity.worldGridActivePosition; } }
    public bool hasWorldGridActivePosition { get { return worldGridActivePositionEntity != null; } }

    /// <summary>
    /// The active position is a Unity Vector3 held by its own singleton entity.
    /// </summary>
    public WorldGridEntity SetWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        if (hasWorldGridActivePosition) {
            throw new Entitas.EntitasException("Could not set WorldGridActivePosition!\n" + this + " already has an entity with WorldGridActivePositionComponent!",
                "You should check if the context already has a worldGridActivePositionEntity before setting it or use context.ReplaceWorldGridActivePosition().");
        }
        var entity = CreateEntity();
        entity.AddWorldGridActivePosition(newValue);
        return entity;
    }

    /// <summary>
    /// Calling this twice creates the entity on the first call and updates that same entity on the
    /// second.
    /// </summary>
    public void ReplaceWorldGridActivePosition(UnityEngine.Vector3 newValue) {
        var entity = worldGridActivePositionEntity;
        if (entity == null) {
            entity = SetWorldGridActivePosition(newValue);
        } else {
            entity.ReplaceWorldGridActivePosition(newValue);
        }
    }

    public void RemoveWorldGridActivePosition() {
        // This throws if no active-position entity exists, so guard it with
        // hasWorldGridActivePosition.
        worldGridActivePositionEntity.Destroy();
    }
}
