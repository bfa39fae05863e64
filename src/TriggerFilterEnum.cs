/// <summary>
/// Which entities a game trigger reacts to.
/// </summary>
public enum TriggerFilterEnum
{
    None,
    Player,
    Monster,
    NPC,
    Unit,
}
