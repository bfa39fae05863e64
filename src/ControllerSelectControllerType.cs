/// <summary>
/// The device a controller-select widget shows.
/// </summary>
public enum ControllerSelectControllerType
{
    None,
    KeyboardAndMouse,
    Gamepad,
}
