/*
 * Resolves instant spell effects each frame: every combat entity with a target, a source and an
 * instant effect is dispatched by effect type to damage, heal, knockback, mana, spell-cast or
 * status handlers. Damage, heal and mana regen are not applied to the target here; each is turned
 * into a new combat entity through the combat context for a later system. Status effects (stat
 * mods, spell flags, unit flags and scale) are gathered into a list and applied or undone after
 * the group loop, which then strips their instant effect component. Hit sounds are collected as
 * flags during damage and played at the end of Execute, once per kind.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest;
using Entitas;
using CatQuest.Data;

public sealed class ApplySpellEffectSystem : IExecuteSystem 
{  
    private CombatContext combatContext;
    private ConfigContext configContext;
    private AudioContext audioContext;

    private IGroup<CombatEntity> entities;

    /// <summary>
    /// Status-effect entities deferred from the group loop; cleared at the start of every Execute,
    /// so it only holds entries from the current frame.
    /// </summary>
    private List<CombatEntity> statusMods;

    /// <summary>
    /// Per-frame hit-sound flags: reset by ResetHitSFXRequirements, set by UpdateSoundToPlay from
    /// DoDamage and read by PlayHitSFX, so any number of hits in one frame play each sound at most
    /// once.
    /// </summary>
    private bool playNormalHit;
    private bool playStrongHit;
    private bool playWeakHit;

    public ApplySpellEffectSystem(Contexts contexts) 
    {
        combatContext = contexts.combat;
        configContext = contexts.config;
        audioContext = contexts.audio;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.Source,
                                                              CombatMatcher.SpellInstantEffect));

        // The capacity of 20 only pre-sizes the list; it grows if more status effects arrive in a
        // single frame.
        statusMods = new List<CombatEntity>(20);
    }

    public void Execute() 
    {
        statusMods.Clear();
        ResetHitSFXRequirements();

        if (Contexts.sharedInstance.gameState.gameOver.value == true) 
        {
            foreach (CombatEntity e in entities)
            {
                if(!e.hasSpellOverTimeEffect)
                {
                    e.markedForCleanup = true;
                }
            }
        }

        foreach (var e in entities) 
        {
            var source = e.source.value;
            var target = e.target.value;
            var data = e.spellInstantEffect.value;
            int level = e.spellLevel.value;
            var effect = data.effectType;
            var value = data.value;
            var valuePerLevel = data.valuePerLevel;

            Vector3 spellPos = e.spellPosition.value;

            SpellCasterStatsComponent spellCasterStats = e.spellCasterStats;
            
            // An inactive target drops the effect; the continue also skips the cleanup check at
            // the bottom of the loop, which is why the flag is set here.
            if (!target.isActive) 
            {
                e.markedForCleanup = true;
                continue;
            }

            switch (effect) {
                case SpellEffectType.Damage:
                    DoDamage(target, spellCasterStats, value, valuePerLevel, level, e.spellData.data);

                    // Controller rumble is only given to a player-controlled caster, keyed by its
                    // player id.
                    if(e.hasSource)
                    {
                        GameEntity s = e.source.value;
                        if(s.isPlayerControlled)
                        {
                            SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(s.playerId.value);
                        }
                    }
                    break;
                case SpellEffectType.Knockback:
                    
                    // Only monsters without a knockback already running are pushed, so overlapping
                    // knockbacks do not stack. The direction points away from the spell's
                    // position: a target at (3,0,0) and a spell at (1,0,0) give (1,0,0) after
                    // normalising.
                    if (target.isMonster && target.hasKnockback == false) {
                        Vector3 knockbackVector3 = target.view.transform.position - spellPos;
                        target.AddKnockback(knockbackVector3.normalized, 0.4f, 0.1f, 0f);
                    }
                    break;
                    
                case SpellEffectType.Heal:
                    // No heal entity is created for a killed unit.
                    if (target.isKilled == true) {
                        break;
                    }
                    
                    var targetHealth = target.health.value;

                    DoHeal(targetHealth, spellCasterStats, target, value, valuePerLevel, level);
                    break;
                // These four types are only queued here; they are applied after the group loop,
                // where their instant effect component is removed.
                case SpellEffectType.Stat_Mod:
                case SpellEffectType.SpellFlag:
                case SpellEffectType.UnitScale:
                case SpellEffectType.UnitFlag:
                    statusMods.Add(e);
                    break;
                
                case SpellEffectType.ManaShare:
                    DoManaShare(source, target, value, valuePerLevel, level);

                    break;

                case SpellEffectType.LifeSteal:
                    // DoDamage returns -1 when the target cannot be damaged, so the check below
                    // skips the heal in that case; a hit of 0 still passes and heals 0.
                    int damage = DoDamage(target, spellCasterStats, value, valuePerLevel, level, e.spellData.data);
                    
                    if(damage >= 0)
                    {
                        if(!source.isKilled)
                        {
                            // The heal is the damage scaled by (100 + lifeStealPrecentage)
                            // percent: 40 damage with 25 gives (40 * 125) / 100 = 50 healing for
                            // the caster, and a killed caster gets none.
                            int healing = (int)((damage * (100 + data.lifeStealPrecentage)) / 100f);
                            combatContext.CreateHeal(source, healing);
                        }
                    }
                    break;
                
                case SpellEffectType.SpellCast:

                    // A friendly spell whose direct cast type is Both is also started on the
                    // target, unless the caster targeted itself, which would start it twice; the
                    // caster always gets the cast below.
                    if(e.spellData.data.isFriendly)
                        {
                            if(e.spellData.data.directCastType == FriendlyDirectCastType.Both)
                            {
                                if(target != source)
                                {
                                    combatContext.StartSpellCommand(target, data.spellData, level, spellCasterStats);
                                }
                            }
                        }
                    combatContext.StartSpellCommand(source, data.spellData, level, spellCasterStats);
                    break;
                
                case SpellEffectType.Mana_Regen:
                    DoManaRegen(value, valuePerLevel, level, target);
                    break;
            }
            
            // Entities that also carry an over-time effect are kept; all others are flagged for
            // cleanup after this one application.
            if(!e.hasSpellOverTimeEffect)
            {
                e.markedForCleanup = true;
            }
        }

        // Runs after the group foreach so that removing the instant effect component at the end of
        // this loop does not change the group while it is being enumerated.
        foreach(var e in statusMods) 
        {
            var data = e.spellInstantEffect.value;

            switch (data.effectType) {
                case SpellEffectType.Stat_Mod:
                    // The same entity type serves both apply and remove; isSpellRemoveEffect picks
                    // which, and removal depends on the modifier that ApplyModEffect stored.
                    if (e.isSpellRemoveEffect == true) 
                    {
                        UndoStatModifier(e);
                    }
                    else 
                    {
                        ApplyModEffect(e);
                    }
                    break;

                case SpellEffectType.SpellFlag:
                    if (e.isSpellRemoveEffect == true)
                    {
                        RemoveSpellFlag(e);
                    }
                    else
                    {
                        ApplySpellFlag(e);
                    }

                    break;

                case SpellEffectType.UnitScale:
                    if(e.isSpellRemoveEffect == true)
                    {
                        // Removing a scale effect restores the unit's configured scale; applying
                        // reads the effect value as a percent, so 150 becomes 1.5.
                        DoUnitScale(e.target.value, e.target.value.unit.data.scale);
                    }
                    else
                    {
                        DoUnitScale(e.target.value, e.spellInstantEffect.value.value / 100f);
                    }
                    break;   

                case SpellEffectType.UnitFlag:
                    if (e.isSpellRemoveEffect == true)
                    {
                        RemoveUnitFlag(e);
                    }
                    else
                    {
                        ApplyUnitFlag(e);
                    }
                    break;
            }

            // Stripping the instant effect takes the entity out of this system's group, so a
            // status effect is applied once rather than every frame.
            e.RemoveSpellInstantEffect();
        }

        PlayHitSFX();
    }

    /// <summary>
    /// Base damage is the caster's magic stat scaled by the spell value as a percent, never below
    /// 1: magicStat 50 and spell value 40 give floor(50 * 40 / 100) = 20. It is passed to
    /// Formula.CalculateDamage with the elemental buff, the elemental resistance, the defence, the
    /// shielding and the magic buff.
    /// </summary>
    private int CalculateDamage(SpellCasterStatsComponent sourceStats, GameEntity target, int value, int valuePerLevel, int level, ElementalType elementalType) 
    {
        float spellValue = Formula.GetSpellEffectValue(value, valuePerLevel, level);

        int spellBaseDamage = Mathf.Max(Mathf.FloorToInt(sourceStats.magicStat * spellValue / 100f), 1);

        int targetDefenceValue = 0;
        int targetResistanceValue = Utils.GetElementalResistance(target.stats, elementalType);

        int magicalDamageModifier = 0;
        int elementalDamageModifier = Utils.GetElementalBuff(sourceStats, elementalType);

        // Defence is only counted for player-controlled targets; any other target is passed 0.
        if(target.isPlayerControlled) 
        {
            targetDefenceValue = target.stats.defence.Value;
        }

        // The caster's magic buff only applies to elemental spells; neutral spells pass 0.
        if(elementalType != ElementalType.Neutral) 
        {
            magicalDamageModifier = sourceStats.magicBuff;
        }
        
        int finalDamage = Formula.CalculateDamage(spellBaseDamage, elementalDamageModifier, targetResistanceValue, targetDefenceValue, target.stats.shielding.Value, magicalDamageModifier);

        return finalDamage;
    }

    private int CalculateHeal(SpellCasterStatsComponent sourceStats, GameEntity target, int value, int valuePerLevel, int level = 1) 
    {
        float spellValue = Formula.GetSpellEffectValue(value, valuePerLevel, level);

        // The heal is a seventh of the magic stat plus the spell value, raised by healingBuff
        // percent, rounded up and at least 1: magicStat 70, spell value 10 and healingBuff 50 give
        // (10 + 10) * 1.5 = 30.
        float baseHeal = (sourceStats.magicStat / 7f) + spellValue;

        int healingAmount = Mathf.Max(Mathf.CeilToInt(baseHeal * (sourceStats.healingBuff / 100f + 1f)), 1);
        
        return healingAmount;
    }

    private void DoHeal(int health, SpellCasterStatsComponent sourceStats, GameEntity target, int value, int valuePerLevel, int baseLevel = 1) 
    {
        // No health changes here; the amount is handed to the combat context as a heal entity.
        var healingAmount = CalculateHeal(sourceStats, target, value, valuePerLevel, baseLevel);
        combatContext.CreateHeal(target, healingAmount);
    }

    /// <summary>
    /// Attack, Magic and Move_Speed take the effect value as a fraction (25 becomes 0.25), while
    /// every other stat takes it as a whole number (25 stays 25). The returned modifier is stored
    /// on the effect entity so UndoStatModifier can later remove that exact instance.
    /// </summary>
    private void ApplyModEffect(CombatEntity effectEntity) 
    {
        GameEntity target = effectEntity.target.value;

        if(!target.hasStats)
        {
            return;
        }

        var data = effectEntity.spellInstantEffect.value;
        int value = Formula.GetSpellEffectValue(data.value, data.valuePerLevel, effectEntity.spellLevel.value);
        float v = value / 100f;

        StatModifier mod = null;

        switch (data.modType) {
            case StatModType.Attack:
                mod = target.stats.attack.AddModifier(v);
                break;
            case StatModType.AttackSpeed:
                mod = target.stats.increasedAttackSpeed.AddModifier(value);
                break;
            case StatModType.Defence:
                mod = target.stats.defence.AddModifier(value);
                break;
            case StatModType.Magic:
                mod = target.stats.magic.AddModifier(v);
                break;
            case StatModType.Move_Speed:
                mod = target.stats.moveSpeed.AddModifier(value / 100f);
                break;
            case StatModType.Physical_Buff:
                mod = target.stats.physicalBuff.AddModifier(value);
                break;
            case StatModType.Physical_Resist:
                mod = target.stats.physicalResistance.AddModifier(value);
                break;
            case StatModType.Fire_Element_Resist:
                mod = target.stats.fireElementResistance.AddModifier(value);
                break;
            case StatModType.Ice_Element_Resist:
                mod = target.stats.iceElementResistance.AddModifier(value);
                break;
            case StatModType.Lightning_Element_Resist:
                mod = target.stats.lightningElementResistance.AddModifier(value);
                break;
            case StatModType.Arcane_Element_Resist:
                mod = target.stats.arcaneElementResistance.AddModifier(value);
                break;
            case StatModType.Arcane_Element_Buff:
                mod = target.stats.arcaneElementBuff.AddModifier(value);
                break;
            case StatModType.Fire_Element_Buff:
                mod = target.stats.fireElementBuff.AddModifier(value);
                break;
            case StatModType.Ice_Element_Buff:
                mod = target.stats.iceElementBuff.AddModifier(value);
                break;
            case StatModType.Lightning_Element_Buff:
                mod = target.stats.lightningElementBuff.AddModifier(value);
                break;
            case StatModType.Shielding:
                mod = target.stats.shielding.AddModifier(value);
                break;
        }

        // A mod type not listed above leaves mod null, so nothing is stored and a later undo
        // returns at its first check.
        if (mod != null) 
        {
            effectEntity.AddSpellStatModifier(mod);
        }
    }

    /// <summary>
    /// Undo finds the stat through the same modType used when applying and removes the stored
    /// modifier object; if no modifier was stored, or the target has no stats, nothing happens.
    /// </summary>
    private void UndoStatModifier(CombatEntity effectEntity) 
    {
        if (!effectEntity.hasSpellStatModifier)
        {
            return;
        }

        var target = effectEntity.target.value;
        var modifier = effectEntity.spellStatModifier.modifier;
        var data = effectEntity.spellInstantEffect.value;
        
        if(!target.hasStats)
        {
            return;
        }

        switch (data.modType) {
            case StatModType.Attack:
                target.stats.attack.RemoveModifier(modifier);
                break;
            case StatModType.AttackSpeed:
                target.stats.increasedAttackSpeed.RemoveModifier(modifier);
                break;
            case StatModType.Defence:
                target.stats.defence.RemoveModifier(modifier);
                break;
            case StatModType.Magic:
                target.stats.magic.RemoveModifier(modifier);
                break;
            case StatModType.Move_Speed:
                target.stats.moveSpeed.RemoveModifier(modifier);
                break;
            case StatModType.Physical_Buff:
                target.stats.physicalBuff.RemoveModifier(modifier);
                break;
            case StatModType.Physical_Resist:
                target.stats.physicalResistance.RemoveModifier(modifier);
                break;
            case StatModType.Fire_Element_Resist:
                target.stats.fireElementResistance.RemoveModifier(modifier);
                break;
                
            case StatModType.Ice_Element_Resist:
                target.stats.iceElementResistance.RemoveModifier(modifier);
                break;
            case StatModType.Lightning_Element_Resist:
                target.stats.lightningElementResistance.RemoveModifier(modifier);
                break;
            case StatModType.Arcane_Element_Resist:
                target.stats.arcaneElementResistance.RemoveModifier(modifier);
                break;
            case StatModType.Fire_Element_Buff:
                target.stats.fireElementBuff.RemoveModifier(modifier);
                break;
            case StatModType.Ice_Element_Buff:
                target.stats.iceElementBuff.RemoveModifier(modifier);
                break;
            case StatModType.Lightning_Element_Buff:
                target.stats.lightningElementBuff.RemoveModifier(modifier);
                break;
            case StatModType.Arcane_Element_Buff:
                target.stats.arcaneElementBuff.RemoveModifier(modifier);
                break;
            case StatModType.Shielding:
                target.stats.shielding.RemoveModifier(modifier);
                break;
        }
    }

    private void ApplySpellFlag(CombatEntity e)
    {
        GameEntity target = e.target.value;
        if(!target.hasSpellFlags)
        {
            return;
        }

        var data = e.spellOverTimeEffect.value;
        // Flags are combined bitwise, so this effect's bits are added without touching bits set by
        // other effects.
        target.spellFlags.value |= data.effect.statusFlag;
    }

    private void RemoveSpellFlag(CombatEntity e)
    {
        GameEntity target = e.target.value;
        var data = e.spellOverTimeEffect.value;

        if(!target.hasSpellFlags)
        {
            return;
        }

        // AND with the complement clears only the bits in this effect's flag.
        target.spellFlags.value &= ~data.effect.statusFlag;
    }
  
    private void ApplyUnitFlag(CombatEntity e)
    {
        GameEntity target = e.target.value;
        if(!target.hasUnitFlags)
        {
            return;
        }

        var data = e.spellOverTimeEffect.value;
        // Same bitwise scheme as spell flags, applied to the unit flag field.
        target.unitFlags.value |= data.effect.unitFlag;
    }

    private void RemoveUnitFlag(CombatEntity e)
    {
        GameEntity target = e.target.value;
        var data = e.spellOverTimeEffect.value;

        if(!target.hasUnitFlags)
        {
            return;
        }

        target.unitFlags.value &= ~data.effect.unitFlag;
    }

    /// <summary>
    /// Both amounts are computed from the caster's mana before it changes and are truncated to int;
    /// the caster's mana is replaced first and the target's second.
    /// </summary>
    private void DoManaShare(GameEntity source, GameEntity target, int value, int valuePerLevel, int level = 1)
    {
        int oldManaSource = source.mana.value;
        source.ReplaceMana((int)((1 - (value / 100f)) * oldManaSource));
        
        int manaMoved = (int)(((value + ((level - 1) * valuePerLevel)) / 100f) * oldManaSource);
        target.ReplaceMana(target.mana.value + manaMoved);
    }

    private void ResetHitSFXRequirements()
    {
        playNormalHit = playStrongHit = playWeakHit = false;
    }

    /// <summary>
    /// Only the three listed damage types set a flag; any other type plays no hit sound.
    /// </summary>
    private void UpdateSoundToPlay(DamageType damageType)
    {
        switch(damageType)
        {
            case DamageType.Neutral:
                playNormalHit = true;
                break;
            case DamageType.Strong:
                playStrongHit = true;
                break;
            
            case DamageType.Weak:
                playWeakHit = true;
                break;
        }
    }

    private void PlayHitSFX()
    {
        if(playNormalHit)
        {
            audioContext.CreateSFX(configContext.gameConfig.value.normalSpellHitSFXData);
        }

        if(playStrongHit)
        {
            audioContext.CreateSFX(configContext.gameConfig.value.strongSpellHitSFXData);
        }

        if(playWeakHit)
        {
            audioContext.CreateSFX(configContext.gameConfig.value.weakSpellHitSFXData);
        }
    }

    /// <summary>
    /// Returns -1 and creates nothing for targets flagged CannotTakeDamage, killed targets and AI
    /// players; otherwise it creates a damage entity with the calculated amount and type, records
    /// the hit sound and returns the amount.
    /// </summary>
    private int DoDamage(GameEntity target, SpellCasterStatsComponent casterStats, int spellValue, int spellValuePerLevel, int spellLevel, SpellData spellData)
    {
        var damage = 0;
        
        // early return for invincible targets
        // or dying (dont deal dmg to corpse)
        // or AIPlayer
        if (Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage) || target.isKilled || target.isAIPlayer)
        {
            return -1;
        }
        
        damage = CalculateDamage(casterStats, target, spellValue, spellValuePerLevel, spellLevel, spellData.elementalType);

        DamageType damageType = Utils.GetDamageType(spellData.elementalType, target);

        // The elemental hit is only recorded for positive damage, while a damage entity is created
        // even for 0.
        if(damage > 0)
        {
            target.ReplaceElementalHit(spellData.elementalType);
        }

        combatContext.CreateDamage(target, damage, damageType);

        UpdateSoundToPlay(damageType);

        return damage;
    }
    
    private void DoUnitScale(GameEntity target, float value)
    {
        target.AddUnitSize(value);
    } 

    /// <summary>
    /// The amount goes to a combat mana regen entity, and a VFX carrying the same amount is created
    /// at the target's position.
    /// </summary>
    private void DoManaRegen(int value, int valuePerLevel, int level, GameEntity target) 
    {
        int finalValue = Formula.GetSpellEffectValue(value, valuePerLevel, level);
        
        combatContext.CreateManaRegenEntity(target, finalValue);

        Contexts.sharedInstance.game.CreateManaRegenVFX(target.position.value, finalValue);
    }
}
