/*
 * Static helpers shared across gameplay code. They cover bit-mask tests and updates for several
 * flag enums, per-element lookups of resistances, buffs and damage colors, and sorting a hit into
 * a DamageType. They also provide sign-prefixed number formats for UI text, per-level spell values
 * and a camera FOV fitted to the screen aspect. The Set and Unset helpers return a new mask
 * instead of changing the argument, so callers assign the result back, as UnitViewController does
 * with unitFlags.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;

public static class Utils {
    public static bool HasUnitFlag(this UnitFlags mask, UnitFlags flags) {
        // True only when every bit in flags is also set in mask. With mask 0b0101, flags 0b0100
        // gives true and 0b0110 gives false, and empty flags always give true. The other Has
        // helpers here use the same test.
        return (mask & flags) == flags;
    }

    public static UnitFlags SetUnitFlag(UnitFlags mask, UnitFlags flags) {
        return mask | flags;
    }

    public static UnitFlags UnsetUnitFlag(UnitFlags mask, UnitFlags flags) {
        return mask & ~flags;
    }

    public static bool HasSpellFlag(SpellFlags mask, SpellFlags flags) {
        return (mask & flags) == flags;
    }

    public static bool HasGameStateFlag(GameStateFlags mask, GameStateFlags flags) {
        return (mask & flags) == flags;
    }

    public static GameStateFlags SetGameStateFlag(this GameStateFlags mask, GameStateFlags flags) {
        return mask | flags;
    }

    public static GameStateFlags UnsetGameStateFlag(this GameStateFlags mask, GameStateFlags flags) {
        return mask & ~flags;
    }

    public static int GetElementalResistance(StatsComponent stats, ElementalType type) {
        // An element type without a case below yields 0, which GetDamageType treats as Neutral.
        int value = 0;
        switch (type) {
            case ElementalType.Arcane:
                value = stats.arcaneElementResistance.Value;
                break;
            case ElementalType.Physical:
                value = stats.physicalResistance.Value;
                break;
            case ElementalType.Fire:
                value = stats.fireElementResistance.Value;
                break;
            case ElementalType.Ice:
                value = stats.iceElementResistance.Value;
                break;
            case ElementalType.Lightning:
                value = stats.lightningElementResistance.Value;
                break;
            case ElementalType.Royal:
                value = stats.royalElementResistance.Value;
                break;
        }

        return value;
    }

    /// <summary>
    /// Uses the same element mapping as GetElementalResistance but reads buff stats, and unmatched
    /// types give 0. The overload below reads plain ints from SpellCasterStatsComponent instead of
    /// .Value.
    /// </summary>
    public static int GetElementalBuff(StatsComponent stats, ElementalType type) {
        int value = 0;
        switch (type) {
            case ElementalType.Arcane:
                value = stats.arcaneElementBuff.Value;
                break;
            case ElementalType.Physical:
                value = stats.physicalBuff.Value;
                break;
            case ElementalType.Fire:
                value = stats.fireElementBuff.Value;
                break;
            case ElementalType.Ice:
                value = stats.iceElementBuff.Value;
                break;
            case ElementalType.Lightning:
                value = stats.lightningElementBuff.Value;
                break;
            case ElementalType.Royal:
                value = stats.royalElementBuff.Value;
                break;
        }

        return value;
    }

    public static int GetElementalBuff(SpellCasterStatsComponent stats, ElementalType type) {
        int value = 0;
        switch (type) {
            case ElementalType.Arcane:
                value = stats.arcaneElementBuff;
                break;
            case ElementalType.Physical:
                value = stats.physicalBuff;
                break;
            case ElementalType.Fire:
                value = stats.fireElementBuff;
                break;
            case ElementalType.Ice:
                value = stats.iceElementBuff;
                break;
            case ElementalType.Lightning:
                value = stats.lightningElementBuff;
                break;
            case ElementalType.Royal:
                value = stats.royalElementBuff;
                break;
        }

        return value;
    }

    public static Color GetElementalDamageColor(ElementalType type) {
        ColorConfigData.DamageElementColors elementColors = Contexts.sharedInstance.config.gameConfig.value.colorConfigData.damageElementColors;
        // White is the fallback for element types that have no configured color.
        Color c = Color.white;
        switch (type) {
            case ElementalType.Arcane:
                c = elementColors.arcane;
                break;
            case ElementalType.Physical:
                c = elementColors.physical;
                break;
            case ElementalType.Fire:
                c = elementColors.fire;
                break;
            case ElementalType.Ice:
                c = elementColors.ice;
                break;
            case ElementalType.Lightning:
                c = elementColors.lightning;
                break;
            case ElementalType.Royal:
                c = elementColors.royal;
                break;
        }
        return c;
    }

    public static DamageType GetDamageType(ElementalType elementalType, GameEntity target) {
        // The FurryShield spell flag takes priority over everything, even a target with no stats.
        if (target.hasSpellFlags && HasSpellFlag(target.spellFlags.value, SpellFlags.FurryShield)) {
            return DamageType.Shielded;
        } else if (!target.hasStats) {
            return DamageType.None;
        }

        int value = GetElementalResistance(target.stats, elementalType);

        // Positive resistance means the target resists, so the hit is Weak. Fire resistance 20
        // gives Weak, -10 gives Strong, and 0 gives Neutral.
        if (value == 0) {
            return DamageType.Neutral;
        } else if (value > 0) {
            return DamageType.Weak;
        } else {
            return DamageType.Strong;
        }
    }

    #region Ingame UI

    /// <summary>
    /// Three-section format, positive;negative;zero: 5 gives "+5", -3 gives "-3" and 0 gives "0".
    /// </summary>
    public static readonly string plusMinusStringFormat = "+#;-#;0";
    /// <summary>
    /// The quoted '%' is a literal, so the value is not multiplied by 100: 5 gives "+5%" and 0
    /// gives "0%".
    /// </summary>
    public static readonly string plusMinusPercentageStringFormat = "+#'%';-#'%';0'%'";

    #endregion Ingame UI

    #region Pause Menu

    public static bool HasPauseDisplayFlag(PauseDisplayFlags mask, PauseDisplayFlags flags) {
        return (mask & flags) == flags;
    }

    #endregion Pause Menu

    #region Spell

    public static bool HasUnitTypeFilter(this UnitTypes mask, UnitTypes flags) {
        return (mask & flags) == flags;
    }

    public static bool HasPauseFlag(PauseFlags mask, PauseFlags flags) {
        return (mask & flags) == flags;
    }

    public static int GetCurrentSpellStatValue(InstantEffect effect, int level) {
        // Level 1 gives the base value. With value 10 and 5 per level, level 3 gives 10 + 5 * 2 =
        // 20.
        return effect.value + effect.valuePerLevel * (level - 1);
    }

    #endregion

    #region RoyalArts

    public static bool HasRoyalArtsFlag(RoyalArtsFlags mask, RoyalArtsFlags flags) {
        bool result = (mask & flags) == flags;

        return result;
    }

    public static RoyalArtsFlags SetRoyalArtsFlag(RoyalArtsFlags mask, RoyalArtsFlags flags) {
        return mask | flags;
    }

    public static RoyalArtsFlags UnsetRoyalArtsFlag(RoyalArtsFlags mask, RoyalArtsFlags flags) {
        return mask & ~flags;
    }

    /// <summary>
    /// UnitViewController uses this to give units that cannot move a kinematic body.
    /// </summary>
    public static bool HasUnitConstraint(UnitConstraints mask, UnitConstraints flags) {
        return (mask & flags) == flags;
    }


    #endregion Camera

    /// <summary>
    /// Keeps the horizontal view of a 16:9 screen on any aspect. The base vertical FOV comes from
    /// the config context's cameraPreset, is turned into a horizontal FOV at 16:9, then converted
    /// back into a vertical FOV for the game camera's aspect. For 60 degrees on 4:3, the horizontal
    /// FOV is about 91.5 and the result about 75.2, while on 16:9 the result stays 60.
    /// </summary>
    public static void AutoFOV(CameraPreset preset) {
        //Calculating the horizontal FOV (currently from a 16:9 base)
        float baseAspectRatio = 16.0f / 9.0f;
        float baseFOVrad = Contexts.sharedInstance.config.cameraPreset.value.fieldOfView * Mathf.Deg2Rad;
        float hFOVrad = 2 * Mathf.Atan(Mathf.Tan(baseFOVrad / 2) * baseAspectRatio);

        //From the horizontal FOV, we calculate the vertical FOV based on current screen resolution:
        float currentAspectRatio = ProCamera2D.Instance.GameCamera.aspect;
        float vFOVrad = 2 * Mathf.Atan(Mathf.Tan(hFOVrad / 2.0f) * (1.0f / currentAspectRatio));

        //And then convert it back to degrees to set ProCamera2D
        ProCamera2D.Instance.GameCamera.fieldOfView = vFOVrad * Mathf.Rad2Deg;
    }
}
