/*
 * Values run from Attack = 0 to Arcane_Element_Buff = 15 in declaration order, so Attack is also
 * the value of an unset field of this type.
 */
namespace CatQuest.Data
{
    /// <summary>
    /// The stat a Stat_Mod spell effect changes.
    /// </summary>
    public enum StatModType
    {
        Attack,
        AttackSpeed,
        Defence,
        Magic,
        Move_Speed,
        Shielding,
        Physical_Resist,
        Fire_Element_Resist,
        Ice_Element_Resist,
        Lightning_Element_Resist,
        Arcane_Element_Resist,
        Physical_Buff,
        Fire_Element_Buff,
        Ice_Element_Buff,
        Lightning_Element_Buff,
        Arcane_Element_Buff,
    }
}
