/*
 * Static game-balance math covering experience curves, attack speed, per-level stat growth, damage
 * and costs, sprite sorting, and interpolation. GetAttackInterval calls GetAttackSpeed, which
 * calls GetAttackSpeedMultiplier. ExponentialBlend hands off to the Vector3 Blend.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public static class Formula
{
    public static int GetExpToNextLevel(int currentLevel)
    {
        // Grows as level^1.5 times 50, floored; level 4 gives 8*50 = 400.
        return Mathf.FloorToInt(Mathf.Pow(currentLevel, 1.5f) * 50);
    }

    public static float GetAttackSpeedMultiplier(int attackSpeed, int increasedAttackSpeed)
    {
        // Speeds are percentages: 100 + 20 gives 1.2.
        return (attackSpeed + increasedAttackSpeed) * 0.01f;
    }

    public static float GetAttackSpeed(float attackTime, int attackSpeed, int increasedAttackSpeed)
    {
        return GetAttackSpeedMultiplier(attackSpeed, increasedAttackSpeed) / attackTime;
    }

    public static float GetAttackInterval(float attackTime, int attackSpeed, int increasedAttackSpeed)
    {
        // Equals attackTime over the multiplier; attackTime 1.5 with speeds 100+50 gives 1.5/1.5 =
        // 1 second.
        return 1f / GetAttackSpeed(attackTime, attackSpeed, increasedAttackSpeed);
    }

    public static float GetMoveSpeedMultiplier(FloatStat ms)
    {
        var baseMS = ms.baseValue;
        // A zero base returns a neutral 1 instead of dividing; otherwise current Value over
        // baseValue.
        if(baseMS == 0.0f)
            return 1.0f;

        return ms.Value / baseMS;
    }

    public static int GetStatValue(int baseValue, float growthMultiplier, int level)
    {
        if(level == 1)
            return baseValue;

        // Each level above 1 adds ceil(base*growth) times ceil(level/10), so increments grow every
        // ten levels; base 10, growth 0.15 adds 2 per level, giving 12 at level 2 and 14 at level
        // 3.
        return Mathf.CeilToInt(GetStatValue(baseValue, growthMultiplier, level - 1) + Mathf.CeilToInt(baseValue * growthMultiplier) * Mathf.CeilToInt(level/10f));
    }

    public static int GetEquipmentStatValue(int baseValue, float growthMultiplier, int level)
    {
        if (level == 1)
            return baseValue;

        // Same recurrence as GetStatValue.
        return Mathf.CeilToInt(GetEquipmentStatValue(baseValue, growthMultiplier, level - 1) + Mathf.CeilToInt(baseValue * growthMultiplier) * Mathf.CeilToInt(level / 10f));
    }

    public static int GetPlayerMaxMana(int baseValue, List<SpellAttained> spellsAttained)
    {
        int increase = 0;
        // An empty list leaves the base unchanged.
        foreach (var sa in spellsAttained)
        {
            increase += sa.data.maxManaIncrease;
        }

        return baseValue + increase;
    }

    public static float GetDamageBuff(int buff)
    {
        // Percentage points to multiplier: 0 gives 1.0, 25 gives 1.25.
        return (buff + 100) * 0.01f;
    }

    public static int GetSpellEffectValue(int value, int valuePerLevel, int level)
    {
        // Level 1 yields value; 10 + 5*(3-1) = 20.
        return value + valuePerLevel * (level-1);
    }

    public static int GetDefenseEffectiveValue(int value)
    {
        // Half the defense, rounded up: 5 gives 3.
        return Mathf.CeilToInt(value / 2.0f);
    }

    public static int CalculateDamage(int sourceStat, int sourceBuff, int targetResistance, int targetDefense, int targetShielding, int magicBuff = 0)
    {
        // Full immunity, skipping the minimum-1 rule below.
        if (targetResistance >= 100)
            return 0;

        // Resistance subtracts percentage points from the attacker's buff.
        float damageBuff = GetDamageBuff(sourceBuff - targetResistance + magicBuff);
        float defense;
        if (targetDefense == 0)
        {
            defense = 0;
        }
        else
        {
           defense = GetDefenseEffectiveValue(targetDefense);
        }

        float shieldingModifier = 1 - (float)targetShielding / 100.0f;
        // Stat 20, buff 10, defense 5, shielding 20: 20*1.1 = 22, minus 3, times 0.8 = 15.2,
        // floored to 15; results below 1 become 1.
        int damage = Mathf.Max(Mathf.FloorToInt( (sourceStat * damageBuff - defense) * shieldingModifier ), 1);
        return damage;
    }

    public static int CalculatePercentageDamage(int maxHp, float percentage)
    {
        // Percentage is a fraction, so 0.1 takes a tenth of maxHp.
        return Mathf.Max(Mathf.CeilToInt(maxHp * percentage), 1);
    }

    public static int CalculateManaCost(int baseCost, int discount)
    {
        // Discounts above the cost give 0.
        return Mathf.Max(0, baseCost - discount);
    }

    public static int GetSortingOrder(float y)
    {
        // Higher y draws behind; y 1.234 gives -123, truncated toward zero.
        return (int)(y * -100f);
    }

    public static void SortRenderers(SpriteRenderer[] renderers, Vector3 position, int offset = 0)
    {
        var count = renderers.Length;
        for (int i = 0; i < count; i++)
        {
            // All renderers share one order plus the offset.
            renderers[i].sortingOrder = GetSortingOrder(position.y) + offset;
        }
    }

    public static int GetExpDropAmount(int currentLevel, int baseDropAmount, float multiplier)
    {
        // Level 3, multiplier 2, base 10 gives 9*10 = 90.
        return Mathf.FloorToInt(Mathf.Pow(currentLevel, multiplier) * baseDropAmount);
    }

    public static int GetGoldDropAmount(int currentLevel, int baseDropAmount)
    {
        // Levels 1–10 give base, 11–20 twice base.
        return Mathf.CeilToInt((currentLevel/10f)) * baseDropAmount;
    }

    public static int GetEquipmentUpgradeCost(int currentLevel, int baseUpgradeCost, int levelsToUpgrade)
    {
        // Base 100, level 3, two levels up costs 500.
        return Mathf.FloorToInt(baseUpgradeCost * (currentLevel + levelsToUpgrade));
    }


    public static int GetSpellUpgradeCost(int currentLevel, int baseUpgradeCost)
    {
        if (currentLevel == 1)
        {
            return baseUpgradeCost;
        }
        else
        {
            // Level 2 costs 3x base, level 3 6x.
            return Mathf.FloorToInt(baseUpgradeCost * (currentLevel - 1) * 3);
        }
    }

    public static float Blend(float src, float dst, float blendFactor)
    {
        return src * (1 - blendFactor) + dst * blendFactor;
    }

    public static Vector3 Blend(Vector3 src, Vector3 dst, float blendFactor)
    {
        return src * (1 - blendFactor) + dst * blendFactor;
    }

    public static Vector3 ExponentialBlend(Vector3 src, Vector3 dst, float blendFactor)
	{
        // The factor comes from fixedDeltaTime alone; 0.02 s gives about 0.088.
        var factor = 1f - Mathf.Pow(0.01f, Time.fixedDeltaTime);
        return Formula.Blend(src, dst, factor);
    }

    public static float FloatWithRange(float value, float range)
    {
        // Float Range includes both ends.
        return value + UnityEngine.Random.Range(0, range);
    }

    public static int IntWithRange(int value, int range)
    {
        // Int Range excludes the upper bound, adding 0 to range-1.
        return value + UnityEngine.Random.Range(0, range);
    }
}
