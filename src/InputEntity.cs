/*
 * Typed accessors that let input-context entities read, add, replace and remove each input
 * component by its index in InputComponentsLookup. Every Add and Replace gets an instance from
 * CreateComponent, fills its fields from the arguments, and only then hands it to AddComponent or
 * ReplaceComponent, so the entity announces the change after the values are set. The two listener
 * components keep a list of callbacks. Their single-listener helpers edit that list in place and
 * then call Replace so that groups and reactive systems still see a change. Readers should test
 * the matching has property before using a getter.
 */
using UnityEngine;

public sealed class InputEntity : Entitas.Entity {

    /// <summary>
    /// The getter only casts whatever sits at the component index; check hasActiveInputSystem
    /// first, as with every getter in this class.
    /// </summary>
    public ActiveInputSystemComponent activeInputSystem { get { return (ActiveInputSystemComponent)GetComponent(InputComponentsLookup.ActiveInputSystem); } }
    public bool hasActiveInputSystem { get { return HasComponent(InputComponentsLookup.ActiveInputSystem); } }

    /// <summary>
    /// In Entitas, AddComponent requires the slot to be empty, so a second Add on the same entity
    /// fails; use Replace to overwrite.
    /// </summary>
    public void AddActiveInputSystem(Feature newValue) {
        var index = InputComponentsLookup.ActiveInputSystem;
        // CreateComponent can return a pooled instance left from an earlier use, so every field
        // must be assigned before the component is attached.
        var component = (ActiveInputSystemComponent)CreateComponent(index, typeof(ActiveInputSystemComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace adds the component when it is absent, or otherwise swaps in the fresh instance.
    /// Because that instance always differs from the current one, even an unchanged value signals a
    /// replacement.
    /// </summary>
    public void ReplaceActiveInputSystem(Feature newValue) {
        var index = InputComponentsLookup.ActiveInputSystem;
        var component = (ActiveInputSystemComponent)CreateComponent(index, typeof(ActiveInputSystemComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas RemoveComponent expects the component to be present; guard with the has property
    /// when unsure.
    /// </summary>
    public void RemoveActiveInputSystem() {
        RemoveComponent(InputComponentsLookup.ActiveInputSystem);
    }

    /// <summary>
    /// Holds the list of IAnyInputSystemTypeListener callbacks for this entity.
    /// </summary>
    public AnyInputSystemTypeListenerComponent anyInputSystemTypeListener { get { return (AnyInputSystemTypeListenerComponent)GetComponent(InputComponentsLookup.AnyInputSystemTypeListener); } }
    public bool hasAnyInputSystemTypeListener { get { return HasComponent(InputComponentsLookup.AnyInputSystemTypeListener); } }

    /// <summary>
    /// The list passed in becomes the component's value, and the single-listener Add and Remove
    /// below later mutate that same instance.
    /// </summary>
    public void AddAnyInputSystemTypeListener(System.Collections.Generic.List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAnyInputSystemTypeListener(System.Collections.Generic.List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyInputSystemTypeListener() {
        RemoveComponent(InputComponentsLookup.AnyInputSystemTypeListener);
    }

    /// <summary>
    /// This reuses the existing list or starts a new one, appends, then Replaces with the same list
    /// so the change is still signalled. Example: with no component, adding A attaches [A]; adding
    /// B turns that same list into [A, B]. List.Add keeps duplicates, so adding one listener twice
    /// makes it fire twice.
    /// </summary>
    public void AddAnyInputSystemTypeListener(IAnyInputSystemTypeListener value) {
        var listeners = hasAnyInputSystemTypeListener
            ? anyInputSystemTypeListener.value
            : new System.Collections.Generic.List<IAnyInputSystemTypeListener>();
        listeners.Add(value);
        ReplaceAnyInputSystemTypeListener(listeners);
    }

    /// <summary>
    /// This needs the listener component to exist already. List.Remove drops only the first match,
    /// and removing a listener that isn't in the list leaves it unchanged, although Replace still
    /// runs.
    /// </summary>
    public void RemoveAnyInputSystemTypeListener(IAnyInputSystemTypeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyInputSystemTypeListener.value;
        listeners.Remove(value);
        // Example: [A, B] minus A leaves [B], which is replaced. Then removing B leaves an empty
        // list, and with the default true the component is taken off; passing false keeps an empty
        // list attached.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyInputSystemTypeListener();
        } else {
            ReplaceAnyInputSystemTypeListener(listeners);
        }
    }

    /// <summary>
    /// Cursor carries one enabled flag, and the component stays attached whether that flag is true
    /// or false.
    /// </summary>
    public CursorComponent cursor { get { return (CursorComponent)GetComponent(InputComponentsLookup.Cursor); } }
    public bool hasCursor { get { return HasComponent(InputComponentsLookup.Cursor); } }

    public void AddCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        AddComponent(index, component);
    }

    public void ReplaceCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        ReplaceComponent(index, component);
    }

    public void RemoveCursor() {
        RemoveComponent(InputComponentsLookup.Cursor);
    }

    /// <summary>
    /// actionId holds a PlayerAction value cast to int, the same form as the InputActionType and
    /// InputCommand constants that buttons and touch gestures queue.
    /// </summary>
    public InputActionComponent inputAction { get { return (InputActionComponent)GetComponent(InputComponentsLookup.InputAction); } }
    public bool hasInputAction { get { return HasComponent(InputComponentsLookup.InputAction); } }

    /// <summary>
    /// An entity that already has an InputAction can't take another Add; use ReplaceInputAction to
    /// change its action.
    /// </summary>
    public void AddInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        AddComponent(index, component);
    }

    public void ReplaceInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAction() {
        RemoveComponent(InputComponentsLookup.InputAction);
    }

    public InputActionDataComponent inputActionData { get { return (InputActionDataComponent)GetComponent(InputComponentsLookup.InputActionData); } }
    public bool hasInputActionData { get { return HasComponent(InputComponentsLookup.InputActionData); } }

    /// <summary>
    /// Stores the Rewired InputActionEventData exactly as it is passed in, next to the action id.
    /// </summary>
    public void AddInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputActionData() {
        RemoveComponent(InputComponentsLookup.InputActionData);
    }

    /// <summary>
    /// The two axis floats are kept as separate fields.
    /// </summary>
    public InputAxisComponent inputAxis { get { return (InputAxisComponent)GetComponent(InputComponentsLookup.InputAxis); } }
    public bool hasInputAxis { get { return HasComponent(InputComponentsLookup.InputAxis); } }

    /// <summary>
    /// x and y are stored as given, and nothing here clamps or normalises them.
    /// </summary>
    public void AddInputAxis(float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    public void ReplaceInputAxis(float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAxis() {
        RemoveComponent(InputComponentsLookup.InputAxis);
    }

    /// <summary>
    /// Stores a Unity Transform reference rather than a position, so readers see wherever that
    /// transform is at the moment they read it.
    /// </summary>
    public InputMoveTargetComponent inputMoveTarget { get { return (InputMoveTargetComponent)GetComponent(InputComponentsLookup.InputMoveTarget); } }
    public bool hasInputMoveTarget { get { return HasComponent(InputComponentsLookup.InputMoveTarget); } }

    public void AddInputMoveTarget(Transform newValue) {
        var index = InputComponentsLookup.InputMoveTarget;
        var component = (InputMoveTargetComponent)CreateComponent(index, typeof(InputMoveTargetComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputMoveTarget(Transform newValue) {
        var index = InputComponentsLookup.InputMoveTarget;
        var component = (InputMoveTargetComponent)CreateComponent(index, typeof(InputMoveTargetComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputMoveTarget() {
        RemoveComponent(InputComponentsLookup.InputMoveTarget);
    }

    /// <summary>
    /// The player id is a plain int, and this entity does no range check on it.
    /// </summary>
    public InputPlayerIdComponent inputPlayerId { get { return (InputPlayerIdComponent)GetComponent(InputComponentsLookup.InputPlayerId); } }
    public bool hasInputPlayerId { get { return HasComponent(InputComponentsLookup.InputPlayerId); } }

    public void AddInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputPlayerId() {
        RemoveComponent(InputComponentsLookup.InputPlayerId);
    }

    /// <summary>
    /// Holds a reference to an entity of the game context, which this input entity only stores.
    /// </summary>
    public InputSelectedGameEntityComponent inputSelectedGameEntity { get { return (InputSelectedGameEntityComponent)GetComponent(InputComponentsLookup.InputSelectedGameEntity); } }
    public bool hasInputSelectedGameEntity { get { return HasComponent(InputComponentsLookup.InputSelectedGameEntity); } }

    public void AddInputSelectedGameEntity(GameEntity newValue) {
        var index = InputComponentsLookup.InputSelectedGameEntity;
        var component = (InputSelectedGameEntityComponent)CreateComponent(index, typeof(InputSelectedGameEntityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputSelectedGameEntity(GameEntity newValue) {
        var index = InputComponentsLookup.InputSelectedGameEntity;
        var component = (InputSelectedGameEntityComponent)CreateComponent(index, typeof(InputSelectedGameEntityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSelectedGameEntity() {
        RemoveComponent(InputComponentsLookup.InputSelectedGameEntity);
    }

    /// <summary>
    /// The command and its InputState are written together by each Add or Replace, so one call
    /// always updates both fields.
    /// </summary>
    public InputStateCommandComponent inputStateCommand { get { return (InputStateCommandComponent)GetComponent(InputComponentsLookup.InputStateCommand); } }
    public bool hasInputStateCommand { get { return HasComponent(InputComponentsLookup.InputStateCommand); } }

    public void AddInputStateCommand(InputStateCommand newValue, InputState newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        AddComponent(index, component);
    }

    public void ReplaceInputStateCommand(InputStateCommand newValue, InputState newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateCommand() {
        RemoveComponent(InputComponentsLookup.InputStateCommand);
    }

    /// <summary>
    /// This uses the same InputState type that IInputStateListener.OnInputState receives.
    /// </summary>
    public InputStateComponent inputState { get { return (InputStateComponent)GetComponent(InputComponentsLookup.InputState); } }
    public bool hasInputState { get { return HasComponent(InputComponentsLookup.InputState); } }

    public void AddInputState(InputState newValue) {
        var index = InputComponentsLookup.InputState;
        var component = (InputStateComponent)CreateComponent(index, typeof(InputStateComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputState(InputState newValue) {
        var index = InputComponentsLookup.InputState;
        var component = (InputStateComponent)CreateComponent(index, typeof(InputStateComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputState() {
        RemoveComponent(InputComponentsLookup.InputState);
    }

    /// <summary>
    /// Listener list for InputState, with the same in-place editing rules as the AnyInputSystemType
    /// listener component above.
    /// </summary>
    public InputStateListenerComponent inputStateListener { get { return (InputStateListenerComponent)GetComponent(InputComponentsLookup.InputStateListener); } }
    public bool hasInputStateListener { get { return HasComponent(InputComponentsLookup.InputStateListener); } }

    /// <summary>
    /// The given list becomes the shared instance that the single-listener helpers below edit.
    /// </summary>
    public void AddInputStateListener(System.Collections.Generic.List<IInputStateListener> newValue) {
        var index = InputComponentsLookup.InputStateListener;
        var component = (InputStateListenerComponent)CreateComponent(index, typeof(InputStateListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStateListener(System.Collections.Generic.List<IInputStateListener> newValue) {
        var index = InputComponentsLookup.InputStateListener;
        var component = (InputStateListenerComponent)CreateComponent(index, typeof(InputStateListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateListener() {
        RemoveComponent(InputComponentsLookup.InputStateListener);
    }

    /// <summary>
    /// Reuses the current list or starts an empty one, appends the listener, then Replaces to
    /// signal; duplicates are kept.
    /// </summary>
    public void AddInputStateListener(IInputStateListener value) {
        var listeners = hasInputStateListener
            ? inputStateListener.value
            : new System.Collections.Generic.List<IInputStateListener>();
        listeners.Add(value);
        ReplaceInputStateListener(listeners);
    }

    /// <summary>
    /// Fails without the component. It removes the first matching listener and, unless told
    /// otherwise, takes the component off once the list is empty.
    /// </summary>
    public void RemoveInputStateListener(IInputStateListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inputStateListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInputStateListener();
        } else {
            ReplaceInputStateListener(listeners);
        }
    }

    /// <summary>
    /// Keeps one ConsoleInputSystems value and one TouchInputSystems value together, and both are
    /// written on every Add or Replace.
    /// </summary>
    public InputSystemComponent inputSystem { get { return (InputSystemComponent)GetComponent(InputComponentsLookup.InputSystem); } }
    public bool hasInputSystem { get { return HasComponent(InputComponentsLookup.InputSystem); } }

    public void AddInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        var index = InputComponentsLookup.InputSystem;
        var component = (InputSystemComponent)CreateComponent(index, typeof(InputSystemComponent));
        component.console = newConsole;
        component.touch = newTouch;
        AddComponent(index, component);
    }

    public void ReplaceInputSystem(ConsoleInputSystems newConsole, TouchInputSystems newTouch) {
        var index = InputComponentsLookup.InputSystem;
        var component = (InputSystemComponent)CreateComponent(index, typeof(InputSystemComponent));
        component.console = newConsole;
        component.touch = newTouch;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystem() {
        RemoveComponent(InputComponentsLookup.InputSystem);
    }

    /// <summary>
    /// This uses the same InputSystemType value that
    /// IAnyInputSystemTypeListener.OnAnyInputSystemType receives.
    /// </summary>
    public InputSystemTypeComponent inputSystemType { get { return (InputSystemTypeComponent)GetComponent(InputComponentsLookup.InputSystemType); } }
    public bool hasInputSystemType { get { return HasComponent(InputComponentsLookup.InputSystemType); } }

    public void AddInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// As with the other Replace calls, this signals a change even when the new type equals the old
    /// one.
    /// </summary>
    public void ReplaceInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystemType() {
        RemoveComponent(InputComponentsLookup.InputSystemType);
    }

    /// <summary>
    /// Stores a reference to a TouchKitBridge object, and this entity does not create or release
    /// it.
    /// </summary>
    public TouchKitBridgeComponent touchKitBridge { get { return (TouchKitBridgeComponent)GetComponent(InputComponentsLookup.TouchKitBridge); } }
    public bool hasTouchKitBridge { get { return HasComponent(InputComponentsLookup.TouchKitBridge); } }

    public void AddTouchKitBridge(TouchKitBridge newValue) {
        var index = InputComponentsLookup.TouchKitBridge;
        var component = (TouchKitBridgeComponent)CreateComponent(index, typeof(TouchKitBridgeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing attaches a new component that points at the given bridge; the bridge object itself
    /// is not touched.
    /// </summary>
    public void ReplaceTouchKitBridge(TouchKitBridge newValue) {
        var index = InputComponentsLookup.TouchKitBridge;
        var component = (TouchKitBridgeComponent)CreateComponent(index, typeof(TouchKitBridgeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTouchKitBridge() {
        RemoveComponent(InputComponentsLookup.TouchKitBridge);
    }
}
