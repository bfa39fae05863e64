/// <summary>
/// Action ids that touch gestures queue as input actions.
/// </summary>
public static class InputCommand
{
    /// <summary>
    /// An attack in the player's facing direction, handled as the Attack action.
    /// </summary>
    public const int DirectionalAttack = (int)PlayerAction.Attack;
}
