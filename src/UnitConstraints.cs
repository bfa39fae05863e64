/// <summary>
/// Fixed limits a unit's data sets; a value holds any combination.
/// </summary>
[System.Flags]
public enum UnitConstraints
{
    CannotMove = 1 << 0,
    CannotAttack = 1 << 1,
    CannotGetKnockback = 1 << 2,
    CannotBeSpiked = 1 << 3,
    CannotTargetCompanion = 1 << 4,
}
