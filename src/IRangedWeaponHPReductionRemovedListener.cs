/// <summary>
/// Callback for when RangedWeaponHPReduction is removed from a game entity.
/// </summary>
public interface IRangedWeaponHPReductionRemovedListener {
    void OnRangedWeaponHPReductionRemoved(GameEntity entity);
}
