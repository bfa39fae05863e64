/*
 * Lists the passive kinds in declaration order with implicit values counting from zero: None is 0,
 * IncreaseHP 1 and ReduceSpellCost 26. Inserting a member shifts the number of every member after
 * it.
 */
namespace CatQuest.Data
{
    /// <summary>
    /// The passive ability an equipment item grants.
    /// </summary>
    public enum PassiveType
    {
        None,
        IncreaseHP,
        ReduceHP,
        IncreaseMana,
        ReduceMana,
        IncreaseManaRegen,
        IncreaseMagicBuff,
        IncreaseAttackSpeed,
        IncreaseRollDistance,
        PhysicalResist,
        FireElementResist,
        IceElementResist,
        LightningResist,
        ArcaneResist,
        PhysicalBuff,
        FireBuff,
        IceBuff,
        LightningBuff,
        ArcaneBuff,
        HealpawBuff,
        CritChanceBuff,
        CritInvulnerable,
        LifeSteal,
        GoldSteal,
        IncreaseExpCollected,
        IncreaseGoldCollected,
        ReduceSpellCost,
    }
}
