namespace CatQuest.Data
{
    /// <summary>
    /// Whether a weapon attacks at close range or from afar.
    /// </summary>
    public enum WeaponType
    {
        Melee,
        Ranged,
    }
}
