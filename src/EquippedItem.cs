/*
 * Holds an equipment item with its level, and an equipped-item wrapper that pairs it with stat
 * modifier bookkeeping. Each stat property recomputes its value on every read. It uses the item's
 * base stat, the shared game config's growth multiplier for that stat, and the current level.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;


[System.Serializable]
public class Equipment
{
    public int level;
    public CatQuest.Data.EquipmentItemData itemData;
    /// <summary>
    /// The constructor sets this to the same value as level, so the two start equal.
    /// </summary>
    public int prevLevel = 1;

    public Equipment(CatQuest.Data.EquipmentItemData itemData, int level = 1)
    {
        this.level = level;
        this.prevLevel = level;
        this.itemData = itemData;
    }

    public int defense => Formula.GetEquipmentStatValue(itemData.defence, Contexts.sharedInstance.config.gameConfig.value.equipmentDefenseGrowthMultiplier, level);
    public int health => Formula.GetEquipmentStatValue(itemData.health, Contexts.sharedInstance.config.gameConfig.value.equipmentHealthGrowthMultiplier, level);
    public int attack => Formula.GetEquipmentStatValue(itemData.attack, Contexts.sharedInstance.config.gameConfig.value.equipmentAttackGrowthMultiplier, level);
    public int magic => Formula.GetEquipmentStatValue(itemData.magic, Contexts.sharedInstance.config.gameConfig.value.equipmentMagicGrowthMultiplier, level);
}
public class EquippedItem
{
    public Equipment equipment;

    /// <summary>
    /// Keyed by stat, so this map holds at most one modifier per stat.
    /// </summary>
    public Dictionary<IntStat,StatModifier> modifiers = new Dictionary<IntStat, StatModifier>();
    public IntStat passiveIntStat = null;
    public FloatStat passiveFloatStat = null;

    public StatModifier passiveModifier;
    public StatModifier rangedHPReductionModifier;

    public EquippedItem() { }
}
