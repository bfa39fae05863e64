/// <summary>
/// Whether a title menu item can be chosen.
/// </summary>
public enum ButtonState
{
    Enabled,
    Disabled,
}
