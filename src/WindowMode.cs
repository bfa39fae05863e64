/// <summary>
/// Window mode choices of the settings menu, by option index.
/// </summary>
public enum WindowMode
{
    FullScreen,
    Windowed,
}
