/// <summary>
/// How a command changes the input state stack.
/// </summary>
public enum InputStateCommand
{
    Push,
    Pop,
    Set,
}
