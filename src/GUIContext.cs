/*
 * Wraps the GUI entity context and adds context-wide access to three components, GUIBase,
 * HUDVisible and WorldUIViewController, each treated as unique so that at most one entity may hold
 * it. Every accessor finds that holder through a matcher-based group. Set, replace and remove all
 * act on whichever single entity the group returns.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class GUIContext : Entitas.Context<GUIEntity> {

    /// <summary>
    /// Passes the component count and the name and type arrays from GUIComponentsLookup, starts
    /// creation indices at 0, and supplies the factory that makes each new GUIEntity.
    /// </summary>
    public GUIContext() : base(
        GUIComponentsLookup.TotalComponents,
        0,
        new Entitas.ContextInfo("GUI", GUIComponentsLookup.componentNames, GUIComponentsLookup.componentTypes),
        (entity) => { return new Entitas.UnsafeAERC();},
        () => new GUIEntity()) {}

    /// <summary>
    /// GetSingleEntity returns null when no entity has GUIBase and throws when more than one does.
    /// </summary>
    public GUIEntity gUIBaseEntity { get { return GetGroup(GUIMatcher.GUIBase).GetSingleEntity(); } }
    /// <summary>
    /// Reads through gUIBaseEntity, so it fails when hasGUIBase is false.
    /// </summary>
    public GUIBaseComponent gUIBase { get { return gUIBaseEntity.gUIBase; } }
    public bool hasGUIBase { get { return gUIBaseEntity != null; } }

    /// <summary>
    /// Creates a new entity holding only GUIBase, and throws instead if a holder already exists,
    /// which keeps the single-holder rule.
    /// </summary>
    public GUIEntity SetGUIBase(GUIBase newValue) {
        if (hasGUIBase) {
            throw new Entitas.EntitasException("Could not set GUIBase!\n" + this + " already has an entity with GUIBaseComponent!",
                "You should check if the context already has a gUIBaseEntity before setting it or use context.ReplaceGUIBase().");
        }
        var entity = CreateEntity();
        entity.AddGUIBase(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holder when it is absent and otherwise replaces the component on the existing
    /// entity, so it works whether or not a value is already set.
    /// </summary>
    public void ReplaceGUIBase(GUIBase newValue) {
        var entity = gUIBaseEntity;
        if (entity == null) {
            entity = SetGUIBase(newValue);
        } else {
            entity.ReplaceGUIBase(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole holder entity rather than removing one component, so any other components
    /// on it go as well; a holder must exist.
    /// </summary>
    public void RemoveGUIBase() {
        gUIBaseEntity.Destroy();
    }

    /// <summary>
    /// HUDVisible follows the GUIBase pattern. For example, ReplaceHUDVisible(true) with no holder
    /// creates one entity, and a later ReplaceHUDVisible(false) updates that same entity.
    /// </summary>
    public GUIEntity hUDVisibleEntity { get { return GetGroup(GUIMatcher.HUDVisible).GetSingleEntity(); } }
    public HUDVisibleComponent hUDVisible { get { return hUDVisibleEntity.hUDVisible; } }
    public bool hasHUDVisible { get { return hUDVisibleEntity != null; } }

    public GUIEntity SetHUDVisible(bool newValue) {
        if (hasHUDVisible) {
            throw new Entitas.EntitasException("Could not set HUDVisible!\n" + this + " already has an entity with HUDVisibleComponent!",
                "You should check if the context already has a hUDVisibleEntity before setting it or use context.ReplaceHUDVisible().");
        }
        var entity = CreateEntity();
        entity.AddHUDVisible(newValue);
        return entity;
    }

    public void ReplaceHUDVisible(bool newValue) {
        var entity = hUDVisibleEntity;
        if (entity == null) {
            entity = SetHUDVisible(newValue);
        } else {
            entity.ReplaceHUDVisible(newValue);
        }
    }

    public void RemoveHUDVisible() {
        hUDVisibleEntity.Destroy();
    }

    public GUIEntity worldUIViewControllerEntity { get { return GetGroup(GUIMatcher.WorldUIViewController).GetSingleEntity(); } }
    public WorldUIViewControllerComponent worldUIViewController { get { return worldUIViewControllerEntity.worldUIViewController; } }
    public bool hasWorldUIViewController { get { return worldUIViewControllerEntity != null; } }

    public GUIEntity SetWorldUIViewController(WorldUIViewController newValue) {
        if (hasWorldUIViewController) {
            throw new Entitas.EntitasException("Could not set WorldUIViewController!\n" + this + " already has an entity with WorldUIViewControllerComponent!",
                "You should check if the context already has a worldUIViewControllerEntity before setting it or use context.ReplaceWorldUIViewController().");
        }
        var entity = CreateEntity();
        entity.AddWorldUIViewController(newValue);
        return entity;
    }

    public void ReplaceWorldUIViewController(WorldUIViewController newValue) {
        var entity = worldUIViewControllerEntity;
        if (entity == null) {
            entity = SetWorldUIViewController(newValue);
        } else {
            entity.ReplaceWorldUIViewController(newValue);
        }
    }

    public void RemoveWorldUIViewController() {
        worldUIViewControllerEntity.Destroy();
    }
}
