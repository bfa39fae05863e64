/// <summary>
/// Commands for the scene stack.
/// </summary>
public enum SceneCommand
{
    Bootstrap,
    Change,
    Push,
    Pop,
    Reset,
}
