/// <summary>
/// Commands for the world grid.
/// </summary>
public enum CQ1GridCommand
{
}
