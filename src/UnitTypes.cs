/// <summary>
/// The kinds of unit an attack may hit; a filter holds any combination.
/// </summary>
[System.Flags]
public enum UnitTypes
{
    Player = 1 << 0,
    Monster = 1 << 1,
}
