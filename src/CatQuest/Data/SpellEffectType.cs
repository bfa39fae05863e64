namespace CatQuest.Data
{
    /// <summary>
    /// What an effect of a spell does to its target.
    /// </summary>
    public enum SpellEffectType
    {
        Damage,
        Heal,
        Stat_Mod,
        SpellFlag,
        UnitFlag,
        SpellCast,
        UnitScale,
        Knockback,
        Pull,
        LifeSteal,
        ManaShare,
        Mana_Regen,
        AreaEffect,
    }
}
