/// <summary>
/// The two input schemes. Touch reads taps and pointer clicks; Console reads buttons through
/// Rewired (gamepads and the keyboard). The settings toggle lists them in this order by value.
/// </summary>
public enum InputSystemType
{
    Touch,
    Console,
}
