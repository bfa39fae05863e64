/// <summary>
/// Platforms the game runs on; Unsupported for any other.
/// </summary>
public enum Platform
{
    Unsupported,
    Windows,
    MacOS,
    PS4,
    XboxOne,
    Switch,
    iOS,
    tvOS,
    Android,
}
