/// <summary>
/// Whole-number player stats a PlayMaker action can read.
/// </summary>
public enum PlayerIntStatEnum
{
    Experience,
    Level,
    Gold,
    Health,
    Mana,
    Attack,
    Defence,
    Magic,
    PhysicalResistance,
    PhysicalBuff,
    MagicalBuff,
}
