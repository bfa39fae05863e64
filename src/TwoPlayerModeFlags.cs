/// <summary>
/// Extra conditions of an interaction in two-player mode.
/// </summary>
[System.Flags]
public enum TwoPlayerModeFlags
{
    None = 0,
    RequiresBothPlayers = 1 << 0,
}
