/// <summary>
/// Commands for the game state.
/// </summary>
public enum GameStateCommand
{
    Reset,
}
