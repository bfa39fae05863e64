/*
 * Extends the GUI entity with typed get, has, add, replace and remove members for each GUI
 * component, each keyed by its GUIComponentsLookup index. Add and replace fill a component taken
 * from CreateComponent, which reuses a pooled instance when one is free, then hand it to
 * AddComponent or ReplaceComponent, which fire the change events that groups and listeners
 * observe. Cleanup is a data-less flag exposed as a bool. The two listener components hold lists
 * that the single-listener overloads grow and shrink in place.
 */
using System.Collections.Generic;
using Entitas;

public sealed class GUIEntity : Entitas.Entity, ICleanupEntity, IMultiCleanupEntity {

    /// <summary>
    /// Reading this before hasCameraZoomCommand is true fails inside GetComponent, which rejects an
    /// empty slot.
    /// </summary>
    public CameraZoomCommandComponent cameraZoomCommand { get { return (CameraZoomCommandComponent)GetComponent(GUIComponentsLookup.CameraZoomCommand); } }
    public bool hasCameraZoomCommand { get { return HasComponent(GUIComponentsLookup.CameraZoomCommand); } }

    /// <summary>
    /// AddComponent rejects an index that is already filled, so use Replace when the component may
    /// already exist.
    /// </summary>
    public void AddCameraZoomCommand(CameraZoomCommand newValue) {
        var index = GUIComponentsLookup.CameraZoomCommand;
        // CreateComponent can hand back a pooled instance that was used before, so every field
        // must be assigned here or stale values would carry over.
        var component = (CameraZoomCommandComponent)CreateComponent(index, typeof(CameraZoomCommandComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is absent and swaps it when present; either way observers see the
    /// change, even when the new value equals the old one.
    /// </summary>
    public void ReplaceCameraZoomCommand(CameraZoomCommand newValue) {
        var index = GUIComponentsLookup.CameraZoomCommand;
        var component = (CameraZoomCommandComponent)CreateComponent(index, typeof(CameraZoomCommandComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// RemoveComponent rejects an empty slot, so check hasCameraZoomCommand when unsure.
    /// </summary>
    public void RemoveCameraZoomCommand() {
        RemoveComponent(GUIComponentsLookup.CameraZoomCommand);
    }

    /// <summary>
    /// One shared instance for the data-less flag, used only when the pool for the Cleanup index is
    /// empty.
    /// </summary>
    static readonly CleanupComponent cleanupComponent = new CleanupComponent();

    /// <summary>
    /// True exactly when the entity holds the Cleanup component.
    /// </summary>
    public bool markedForCleanup {
        get {
            return HasComponent(GUIComponentsLookup.Cleanup);
        }
        set {
            // Ignoring a set that matches the current state avoids adding the component twice or
            // removing an absent one; setting true twice leaves one component.
            if (value != markedForCleanup) {
                var index = GUIComponentsLookup.Cleanup;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Pops a pooled instance first and otherwise falls back to the static
                    // instance, which several entities can hold at once because it carries no
                    // data.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : cleanupComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public GUIBaseComponent gUIBase { get { return (GUIBaseComponent)GetComponent(GUIComponentsLookup.GUIBase); } }
    public bool hasGUIBase { get { return HasComponent(GUIComponentsLookup.GUIBase); } }

    public void AddGUIBase(GUIBase newValue) {
        var index = GUIComponentsLookup.GUIBase;
        var component = (GUIBaseComponent)CreateComponent(index, typeof(GUIBaseComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGUIBase(GUIBase newValue) {
        var index = GUIComponentsLookup.GUIBase;
        var component = (GUIBaseComponent)CreateComponent(index, typeof(GUIBaseComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGUIBase() {
        RemoveComponent(GUIComponentsLookup.GUIBase);
    }

    public HUDVisibleComponent hUDVisible { get { return (HUDVisibleComponent)GetComponent(GUIComponentsLookup.HUDVisible); } }
    public bool hasHUDVisible { get { return HasComponent(GUIComponentsLookup.HUDVisible); } }

    /// <summary>
    /// Stores the bool in a component instance; for example, AddHUDVisible(true) followed by
    /// ReplaceHUDVisible(false) leaves one component whose value reads false.
    /// </summary>
    public void AddHUDVisible(bool newValue) {
        var index = GUIComponentsLookup.HUDVisible;
        var component = (HUDVisibleComponent)CreateComponent(index, typeof(HUDVisibleComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHUDVisible(bool newValue) {
        var index = GUIComponentsLookup.HUDVisible;
        var component = (HUDVisibleComponent)CreateComponent(index, typeof(HUDVisibleComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHUDVisible() {
        RemoveComponent(GUIComponentsLookup.HUDVisible);
    }

    public HUDVisibleListenerComponent hUDVisibleListener { get { return (HUDVisibleListenerComponent)GetComponent(GUIComponentsLookup.HUDVisibleListener); } }
    public bool hasHUDVisibleListener { get { return HasComponent(GUIComponentsLookup.HUDVisibleListener); } }

    public void AddHUDVisibleListener(List<IHUDVisibleListener> newValue) {
        var index = GUIComponentsLookup.HUDVisibleListener;
        var component = (HUDVisibleListenerComponent)CreateComponent(index, typeof(HUDVisibleListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHUDVisibleListener(List<IHUDVisibleListener> newValue) {
        var index = GUIComponentsLookup.HUDVisibleListener;
        var component = (HUDVisibleListenerComponent)CreateComponent(index, typeof(HUDVisibleListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHUDVisibleListener() {
        RemoveComponent(GUIComponentsLookup.HUDVisibleListener);
    }

    /// <summary>
    /// Appends to the existing list when the component exists, or to a fresh list otherwise, then
    /// calls Replace with that same list so observers receive an event. List.Add does not check for
    /// duplicates, so registering one listener twice stores it twice.
    /// </summary>
    public void AddHUDVisibleListener(IHUDVisibleListener value) {
        var listeners = hasHUDVisibleListener
            ? hUDVisibleListener.value
            : new List<IHUDVisibleListener>();
        listeners.Add(value);
        ReplaceHUDVisibleListener(listeners);
    }

    /// <summary>
    /// The component must exist, because this reads hUDVisibleListener.value directly.
    /// </summary>
    public void RemoveHUDVisibleListener(IHUDVisibleListener value, bool removeComponentWhenEmpty = true) {
        var listeners = hUDVisibleListener.value;
        // List.Remove drops only the first match, so a listener added twice stays registered once;
        // for [a, b], removing a leaves [b] and the component is replaced.
        listeners.Remove(value);
        // For [a], removing a leaves zero entries; the component is then removed when the flag is
        // true, and otherwise the empty list stays and is replaced.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveHUDVisibleListener();
        } else {
            ReplaceHUDVisibleListener(listeners);
        }
    }

    public TargetTrackerComponent targetTracker { get { return (TargetTrackerComponent)GetComponent(GUIComponentsLookup.TargetTracker); } }
    public bool hasTargetTracker { get { return HasComponent(GUIComponentsLookup.TargetTracker); } }

    /// <summary>
    /// Holds a TargetTrackerViewController reference and follows the same add rule as the other
    /// components.
    /// </summary>
    public void AddTargetTracker(TargetTrackerViewController newValue) {
        var index = GUIComponentsLookup.TargetTracker;
        var component = (TargetTrackerComponent)CreateComponent(index, typeof(TargetTrackerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTargetTracker(TargetTrackerViewController newValue) {
        var index = GUIComponentsLookup.TargetTracker;
        var component = (TargetTrackerComponent)CreateComponent(index, typeof(TargetTrackerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTargetTracker() {
        RemoveComponent(GUIComponentsLookup.TargetTracker);
    }

    public UIInputComponent uIInput { get { return (UIInputComponent)GetComponent(GUIComponentsLookup.UIInput); } }
    public bool hasUIInput { get { return HasComponent(GUIComponentsLookup.UIInput); } }

    /// <summary>
    /// Carries two values, a player ID and an action; both are assigned because a pooled instance
    /// may still hold old ones.
    /// </summary>
    public void AddUIInput(int newPlayerID, UIInputActions newAction) {
        var index = GUIComponentsLookup.UIInput;
        var component = (UIInputComponent)CreateComponent(index, typeof(UIInputComponent));
        component.playerID = newPlayerID;
        component.action = newAction;
        AddComponent(index, component);
    }

    public void ReplaceUIInput(int newPlayerID, UIInputActions newAction) {
        var index = GUIComponentsLookup.UIInput;
        var component = (UIInputComponent)CreateComponent(index, typeof(UIInputComponent));
        component.playerID = newPlayerID;
        component.action = newAction;
        ReplaceComponent(index, component);
    }

    public void RemoveUIInput() {
        RemoveComponent(GUIComponentsLookup.UIInput);
    }

    public UIInputListenerComponent uIInputListener { get { return (UIInputListenerComponent)GetComponent(GUIComponentsLookup.UIInputListener); } }
    public bool hasUIInputListener { get { return HasComponent(GUIComponentsLookup.UIInputListener); } }

    public void AddUIInputListener(List<IUIInputListener> newValue) {
        var index = GUIComponentsLookup.UIInputListener;
        var component = (UIInputListenerComponent)CreateComponent(index, typeof(UIInputListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUIInputListener(List<IUIInputListener> newValue) {
        var index = GUIComponentsLookup.UIInputListener;
        var component = (UIInputListenerComponent)CreateComponent(index, typeof(UIInputListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUIInputListener() {
        RemoveComponent(GUIComponentsLookup.UIInputListener);
    }

    /// <summary>
    /// Grows the UI input listener list in place, in the same way AddHUDVisibleListener grows its
    /// list.
    /// </summary>
    public void AddUIInputListener(IUIInputListener value) {
        var listeners = hasUIInputListener
            ? uIInputListener.value
            : new List<IUIInputListener>();
        listeners.Add(value);
        ReplaceUIInputListener(listeners);
    }

    /// <summary>
    /// Mirrors RemoveHUDVisibleListener: it removes the first match, then removes the component
    /// when the list is empty and removeComponentWhenEmpty is true.
    /// </summary>
    public void RemoveUIInputListener(IUIInputListener value, bool removeComponentWhenEmpty = true) {
        var listeners = uIInputListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUIInputListener();
        } else {
            ReplaceUIInputListener(listeners);
        }
    }

    public WorldUIViewControllerComponent worldUIViewController { get { return (WorldUIViewControllerComponent)GetComponent(GUIComponentsLookup.WorldUIViewController); } }
    public bool hasWorldUIViewController { get { return HasComponent(GUIComponentsLookup.WorldUIViewController); } }

    /// <summary>
    /// GUIContext.SetWorldUIViewController calls this on a freshly created entity to keep a single
    /// holder.
    /// </summary>
    public void AddWorldUIViewController(WorldUIViewController newValue) {
        var index = GUIComponentsLookup.WorldUIViewController;
        var component = (WorldUIViewControllerComponent)CreateComponent(index, typeof(WorldUIViewControllerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldUIViewController(WorldUIViewController newValue) {
        var index = GUIComponentsLookup.WorldUIViewController;
        var component = (WorldUIViewControllerComponent)CreateComponent(index, typeof(WorldUIViewControllerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldUIViewController() {
        RemoveComponent(GUIComponentsLookup.WorldUIViewController);
    }
}
