/// <summary>
/// The two input schemes. Console reads buttons through Rewired (gamepads and the keyboard);
/// Touch reads taps and pointer clicks.
/// </summary>
public enum InputSystemType
{
    Console,
    Touch,
}
