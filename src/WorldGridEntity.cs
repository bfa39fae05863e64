/*
 * Gives typed access to the components of one world-grid entity, each found by its index in
 * WorldGridComponentsLookup. Data-carrying components (the entity wrapper pool, grid command,
 * grid, layer, listener list and position) each get a getter, a has-check and Add, Replace and
 * Remove methods that fill a component from CreateComponent before handing it to the entity.
 * Data-free components (Active, the pop and push commands, ToBeActivated, ToBeDeactivated) are
 * bool properties that add or remove a shared instance. The listener helpers keep one list inside
 * the listener component and replace the component on each change.
 */
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// The three interfaces let code written against IActiveEntity, IToBeActivatedEntity and
/// IToBeDeactivatedEntity reach isActive, isToBeActivated and isToBeDeactivated here.
/// </summary>
public sealed class WorldGridEntity : Entitas.Entity, IActiveEntity, IToBeActivatedEntity, IToBeDeactivatedEntity {

    /// <summary>
    /// Flag components carry no data, so one static instance per flag, shared by every entity,
    /// stands in whenever the component pool is empty.
    /// </summary>
    static readonly ActiveComponent activeComponent = new ActiveComponent();

    public bool isActive {
        get { return HasComponent(WorldGridComponentsLookup.Active); }
        set {
            // Setting the value the entity already has does nothing, so setting true twice adds
            // the component once, and setting false on an entity without it removes nothing.
            if (value != isActive) {
                var index = WorldGridComponentsLookup.Active;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // A pooled instance is reused when there is one; otherwise the shared static
                    // instance is added.
                    var component = componentPool.Count > 0 ? componentPool.Pop() : activeComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The getter only casts whatever is stored at the index; check hasCQ1GameEntityWrapperPool
    /// before reading it.
    /// </summary>
    public CQ1GameEntityWrapperPoolComponent cQ1GameEntityWrapperPool { get { return (CQ1GameEntityWrapperPoolComponent)GetComponent(WorldGridComponentsLookup.CQ1GameEntityWrapperPool); } }
    public bool hasCQ1GameEntityWrapperPool { get { return HasComponent(WorldGridComponentsLookup.CQ1GameEntityWrapperPool); } }

    /// <summary>
    /// Entitas's AddComponent expects the component to be absent, while ReplaceComponent works
    /// either way; the value is set before the add so anything told of the add already sees it.
    /// </summary>
    public void AddCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        var index = WorldGridComponentsLookup.CQ1GameEntityWrapperPool;
        var component = (CQ1GameEntityWrapperPoolComponent)CreateComponent(index, typeof(CQ1GameEntityWrapperPoolComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A fresh component object is made on every call, so replacing with the same value still
    /// counts as a replacement for groups and listeners.
    /// </summary>
    public void ReplaceCQ1GameEntityWrapperPool(GameEntityWrapperPool newValue) {
        var index = WorldGridComponentsLookup.CQ1GameEntityWrapperPool;
        var component = (CQ1GameEntityWrapperPoolComponent)CreateComponent(index, typeof(CQ1GameEntityWrapperPoolComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Remove expects the component to be present.
    /// </summary>
    public void RemoveCQ1GameEntityWrapperPool() {
        RemoveComponent(WorldGridComponentsLookup.CQ1GameEntityWrapperPool);
    }

    public CQ1GridCommandComponent cQ1GridCommand { get { return (CQ1GridCommandComponent)GetComponent(WorldGridComponentsLookup.CQ1GridCommand); } }
    public bool hasCQ1GridCommand { get { return HasComponent(WorldGridComponentsLookup.CQ1GridCommand); } }

    public void AddCQ1GridCommand(CQ1GridCommand newValue) {
        var index = WorldGridComponentsLookup.CQ1GridCommand;
        var component = (CQ1GridCommandComponent)CreateComponent(index, typeof(CQ1GridCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCQ1GridCommand(CQ1GridCommand newValue) {
        var index = WorldGridComponentsLookup.CQ1GridCommand;
        var component = (CQ1GridCommandComponent)CreateComponent(index, typeof(CQ1GridCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCQ1GridCommand() {
        RemoveComponent(WorldGridComponentsLookup.CQ1GridCommand);
    }

    /// <summary>
    /// As with the other getters, check hasCQ1Grid first, since cQ1Grid only casts what is stored.
    /// </summary>
    public CQ1GridComponent cQ1Grid { get { return (CQ1GridComponent)GetComponent(WorldGridComponentsLookup.CQ1Grid); } }
    public bool hasCQ1Grid { get { return HasComponent(WorldGridComponentsLookup.CQ1Grid); } }

    public void AddCQ1Grid(WorldGrid newValue) {
        var index = WorldGridComponentsLookup.CQ1Grid;
        var component = (CQ1GridComponent)CreateComponent(index, typeof(CQ1GridComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCQ1Grid(WorldGrid newValue) {
        var index = WorldGridComponentsLookup.CQ1Grid;
        var component = (CQ1GridComponent)CreateComponent(index, typeof(CQ1GridComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCQ1Grid() {
        RemoveComponent(WorldGridComponentsLookup.CQ1Grid);
    }

    /// <summary>
    /// The layer is a plain int with no range check, so any value, negative included, is stored as
    /// given.
    /// </summary>
    public GridLayerComponent gridLayer { get { return (GridLayerComponent)GetComponent(WorldGridComponentsLookup.GridLayer); } }
    public bool hasGridLayer { get { return HasComponent(WorldGridComponentsLookup.GridLayer); } }

    public void AddGridLayer(int newValue) {
        var index = WorldGridComponentsLookup.GridLayer;
        var component = (GridLayerComponent)CreateComponent(index, typeof(GridLayerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGridLayer(int newValue) {
        var index = WorldGridComponentsLookup.GridLayer;
        var component = (GridLayerComponent)CreateComponent(index, typeof(GridLayerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGridLayer() {
        RemoveComponent(WorldGridComponentsLookup.GridLayer);
    }

    /// <summary>
    /// Pop and push commands are separate flags; both can be set on one entity at the same time,
    /// and nothing here orders them.
    /// </summary>
    static readonly PopGridStateCommandComponent popGridStateCommandComponent = new PopGridStateCommandComponent();

    public bool isPopGridStateCommand {
        get { return HasComponent(WorldGridComponentsLookup.PopGridStateCommand); }
        set {
            if (value != isPopGridStateCommand) {
                var index = WorldGridComponentsLookup.PopGridStateCommand;
                if (value) {
                    // This uses the same pooled-or-shared choice as isActive, so every entity
                    // flagged without a pooled instance shares this one object.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : popGridStateCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly PushGridStateCommandComponent pushGridStateCommandComponent = new PushGridStateCommandComponent();

    public bool isPushGridStateCommand {
        get { return HasComponent(WorldGridComponentsLookup.PushGridStateCommand); }
        set {
            if (value != isPushGridStateCommand) {
                var index = WorldGridComponentsLookup.PushGridStateCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : pushGridStateCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// ToBeActivated and ToBeDeactivated are independent of each other and of isActive, so setting
    /// one changes no other flag.
    /// </summary>
    static readonly ToBeActivatedComponent toBeActivatedComponent = new ToBeActivatedComponent();

    public bool isToBeActivated {
        get { return HasComponent(WorldGridComponentsLookup.ToBeActivated); }
        set {
            if (value != isToBeActivated) {
                var index = WorldGridComponentsLookup.ToBeActivated;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : toBeActivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly ToBeDeactivatedComponent toBeDeactivatedComponent = new ToBeDeactivatedComponent();

    public bool isToBeDeactivated {
        get { return HasComponent(WorldGridComponentsLookup.ToBeDeactivated); }
        set {
            if (value != isToBeDeactivated) {
                var index = WorldGridComponentsLookup.ToBeDeactivated;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0 ? componentPool.Pop() : toBeDeactivatedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public WorldGridActiveListenerComponent worldGridActiveListener { get { return (WorldGridActiveListenerComponent)GetComponent(WorldGridComponentsLookup.WorldGridActiveListener); } }
    public bool hasWorldGridActiveListener { get { return HasComponent(WorldGridComponentsLookup.WorldGridActiveListener); } }

    /// <summary>
    /// The component holds the list object passed in, so later changes to that list show through it
    /// without any replace being recorded.
    /// </summary>
    public void AddWorldGridActiveListener(System.Collections.Generic.List<IWorldGridActiveListener> newValue) {
        var index = WorldGridComponentsLookup.WorldGridActiveListener;
        var component = (WorldGridActiveListenerComponent)CreateComponent(index, typeof(WorldGridActiveListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a different list drops the old list from the component, and the listeners in
    /// it are no longer held here.
    /// </summary>
    public void ReplaceWorldGridActiveListener(System.Collections.Generic.List<IWorldGridActiveListener> newValue) {
        var index = WorldGridComponentsLookup.WorldGridActiveListener;
        var component = (WorldGridActiveListenerComponent)CreateComponent(index, typeof(WorldGridActiveListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldGridActiveListener() {
        RemoveComponent(WorldGridComponentsLookup.WorldGridActiveListener);
    }

    /// <summary>
    /// Takes the existing list, or a new one when the component is absent, appends to it and
    /// replaces, so the change is recorded even though the list is the same object. Duplicates are
    /// kept: adding one listener twice gives a list of two entries that are the same listener.
    /// </summary>
    public void AddWorldGridActiveListener(IWorldGridActiveListener value) {
        var listeners = hasWorldGridActiveListener
            ? worldGridActiveListener.value
            : new System.Collections.Generic.List<IWorldGridActiveListener>();
        listeners.Add(value);
        ReplaceWorldGridActiveListener(listeners);
    }

    /// <summary>
    /// Expects the listener component to be present. List.Remove drops only the first match, so a
    /// listener added twice stays once. Removing the last one removes the component unless
    /// removeComponentWhenEmpty is false, which leaves an empty list in place.
    /// </summary>
    public void RemoveWorldGridActiveListener(IWorldGridActiveListener value, bool removeComponentWhenEmpty = true) {
        var listeners = worldGridActiveListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveWorldGridActiveListener();
        } else {
            ReplaceWorldGridActiveListener(listeners);
        }
    }

    public WorldGridActivePositionComponent worldGridActivePosition { get { return (WorldGridActivePositionComponent)GetComponent(WorldGridComponentsLookup.WorldGridActivePosition); } }
    public bool hasWorldGridActivePosition { get { return HasComponent(WorldGridComponentsLookup.WorldGridActivePosition); } }

    /// <summary>
    /// Vector3 is a struct, so the position is copied into the component by value.
    /// </summary>
    public void AddWorldGridActivePosition(Vector3 newValue) {
        var index = WorldGridComponentsLookup.WorldGridActivePosition;
        var component = (WorldGridActivePositionComponent)CreateComponent(index, typeof(WorldGridActivePositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldGridActivePosition(Vector3 newValue) {
        var index = WorldGridComponentsLookup.WorldGridActivePosition;
        var component = (WorldGridActivePositionComponent)CreateComponent(index, typeof(WorldGridActivePositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldGridActivePosition() {
        RemoveComponent(WorldGridComponentsLookup.WorldGridActivePosition);
    }
}
