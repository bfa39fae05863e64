/// <summary>
/// Whether a trigger fires on entering or leaving.
/// </summary>
public enum TriggerActivationEnum
{
    Enter,
    Exit,
}
