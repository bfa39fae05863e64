/// <summary>
/// State flags of a unit; a value holds any combination.
/// </summary>
[System.Flags]
public enum UnitFlags
{
    /// <summary>
    /// Each member below is a distinct bit from 0 to 18, so any set of them fits in one int, and
    /// None, being zero, means no flag is set.
    /// </summary>
    None = 0,
    CannotMove = 1 << 0,
    CannotMoveOnItsOwn = 1 << 1,
    CannotAttack = 1 << 2,
    CannotRoll = 1 << 3,
    CannotSwap = 1 << 4,
    CannotTeleport = 1 << 5,
    CanSwapTeleport = 1 << 6,
    CannotTakeDamage = 1 << 7,
    CannotGetHit = 1 << 8,
    CannotGetHitByTurret = 1 << 9,
    CannotBeTargeted = 1 << 10,
    CannotBeSpiked = 1 << 11,
    CannotTriggerPortal = 1 << 12,
    CannotTriggerInteractable = 1 << 13,
    /// <summary>
    /// These two record death-animation progress rather than a restriction.
    /// </summary>
    DieAnimStarted = 1 << 14,
    DieAnimEnded = 1 << 15,
    CannotPlayDeathVFX = 1 << 16,
    CannotPlayDeathSFX = 1 << 17,
    CannotSpawnDrops = 1 << 18,
}
