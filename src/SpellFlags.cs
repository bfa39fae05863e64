/// <summary>
/// Spell states on a unit; a value holds any combination.
/// </summary>
[System.Flags]
public enum SpellFlags
{
    None = 0,
    Graviruff = 1 << 0,
    FurryShield = 1 << 1,
}
