/// <summary>
/// One player with an AI companion, or two players.
/// </summary>
public enum GameMode
{
    SinglePlayer,
    TwoPlayer,
}
