/// <summary>
/// Menu input, as the input systems pass it to the GUI.
/// </summary>
public enum UIInputActions
{
    Submit,
    Cancel,
    Up,
    Down,
    Left,
    Right,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    Swap,
    Sort,
    Exit,
    Spell1,
    Spell2,
    Spell3,
    Spell4,
}
