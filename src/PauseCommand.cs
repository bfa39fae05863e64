/// <summary>
/// Commands for the pause state.
/// </summary>
public enum PauseCommand
{
    Pause,
    Unpause,
}
