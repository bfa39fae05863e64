/// <summary>
/// Assigns each Input context component a fixed integer index and keeps three parallel tables in
/// step: the constants, componentNames and componentTypes. The constant's value is the position of
/// that component in both arrays. For example, InputAxis is 5, so componentNames[5] is "InputAxis"
/// and componentTypes[5] is InputAxisComponent. TotalComponents is 15, which equals each array's
/// length and is one past the highest index, 14. Adding, removing or reordering a component means
/// changing all three together, or an index will point at the wrong name or type.
/// </summary>
public static class InputComponentsLookup {

    public const int ActiveInputSystem = 0;
    public const int AnyInputSystemTypeListener = 1;
    public const int Cursor = 2;
    public const int InputAction = 3;
    public const int InputActionData = 4;
    public const int InputAxis = 5;
    public const int InputMoveTarget = 6;
    public const int InputPlayerId = 7;
    public const int InputSelectedGameEntity = 8;
    public const int InputStateCommand = 9;
    public const int InputState = 10;
    public const int InputStateListener = 11;
    public const int InputSystem = 12;
    public const int InputSystemType = 13;
    public const int TouchKitBridge = 14;

    public const int TotalComponents = 15;

    public static readonly string[] componentNames = {
        "ActiveInputSystem",
        "AnyInputSystemTypeListener",
        "Cursor",
        "InputAction",
        "InputActionData",
        "InputAxis",
        "InputMoveTarget",
        "InputPlayerId",
        "InputSelectedGameEntity",
        "InputStateCommand",
        "InputState",
        "InputStateListener",
        "InputSystem",
        "InputSystemType",
        "TouchKitBridge"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(ActiveInputSystemComponent),
        typeof(AnyInputSystemTypeListenerComponent),
        typeof(CursorComponent),
        typeof(InputActionComponent),
        typeof(InputActionDataComponent),
        typeof(InputAxisComponent),
        typeof(InputMoveTargetComponent),
        typeof(InputPlayerIdComponent),
        typeof(InputSelectedGameEntityComponent),
        typeof(InputStateCommandComponent),
        typeof(InputStateComponent),
        typeof(InputStateListenerComponent),
        typeof(InputSystemComponent),
        typeof(InputSystemTypeComponent),
        typeof(TouchKitBridgeComponent)
    };
}
