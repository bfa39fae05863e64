/// <summary>
/// Commands for the airship.
/// </summary>
public enum AirshipCommand
{
}
