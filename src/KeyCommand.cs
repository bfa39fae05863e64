/// <summary>
/// Commands for keys.
/// </summary>
public enum KeyCommand
{
}
