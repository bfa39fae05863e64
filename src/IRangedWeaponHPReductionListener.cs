/// <summary>
/// Callback that receives a game entity and a float HP reduction percentage.
/// </summary>
public interface IRangedWeaponHPReductionListener {
    void OnRangedWeaponHPReduction(GameEntity entity, float percentage);
}
