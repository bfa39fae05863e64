/// <summary>
/// Action ids that menu buttons queue as input actions, so a click takes the path of the matching
/// button press. Declared globally, it hides Rewired.InputActionType in files that use Rewired.
/// </summary>
public static class InputActionType
{
    /// <summary>
    /// Read as UIInputActions.Submit for the player the action is queued for.
    /// </summary>
    public const int Submit = (int)PlayerAction.Select;

    /// <summary>
    /// Read as UIInputActions.Swap, which switches the active hero panel in one-player mode.
    /// </summary>
    public const int SinglePlayerSwitch = (int)PlayerAction.EquipSwap;
}
