/// <summary>
/// The device class the game runs on.
/// </summary>
public enum Device
{
}
