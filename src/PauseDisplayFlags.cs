/// <summary>
/// Parts of the pause display; a value holds any combination.
/// </summary>
[System.Flags]
public enum PauseDisplayFlags
{
}
