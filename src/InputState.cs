/// <summary>
/// Which part of the game reads input; None blocks it all.
/// </summary>
public enum InputState
{
    None,
    World,
    UI,
    Minimap,
}
