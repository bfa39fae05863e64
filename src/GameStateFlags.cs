/// <summary>
/// Global game state switches; a value holds any combination.
/// </summary>
[System.Flags]
public enum GameStateFlags
{
    None = 0,
    TriggersOff = 1 << 0,
    CannotInteract = 1 << 1,
    MonsterChestOff = 1 << 2,
}
