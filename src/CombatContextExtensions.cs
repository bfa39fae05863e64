/*
 * Builds combat-context entities for attacks, damage, healing, mana regen, sensing, spells and
 * projectile hits. Each factory creates a fresh entity carrying only the components the caller
 * supplies, for systems elsewhere to process. Spell entities get a caster-stats component filled
 * in one of two ways: read live from the casting GameEntity, or copied from a stats component
 * already held by an earlier spell entity. The copy lets later-stage entities take the same values
 * as an earlier one instead of reading the caster again. Two methods instead act on existing spell
 * views, toggling their animation events or destroying them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Agent = UnityEngine.AI.NavMeshAgent;
using CatQuest.Data;

// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class CombatContextExtensions
{

    /// <summary>
    /// The tell component is added holding null, so at creation the entity carries only the
    /// attacking source.
    /// </summary>
    public static CombatEntity CreateAttackTell(this CombatContext context, GameEntity source)
    {
        var entity = context.CreateEntity();
        entity.AddAttackTell(null);
        entity.AddSource(source);
        return entity;
    }

    public static CombatEntity CreateAttack(this CombatContext context, GameEntity source, int weaponSwingNumber)
    {
        var entity = context.CreateEntity();
        entity.isAttack = true;
        // Reads the source's position component, so the source must have one; the swing number is
        // stored as passed in.
        entity.AddPosition(source.position.value);
        entity.AddSource(source);
        entity.AddWeaponSwingNumber(weaponSwingNumber);
        return entity;
    }

    /// <summary>
    /// This variant has no source, so the damage entity records only who is hit. Both overloads
    /// place the entity at the target's position, so the target must have a position component, and
    /// both default the damage type to Neutral.
    /// </summary>
    public static CombatEntity CreateDamage(this CombatContext context, GameEntity target, int damageValue, DamageType damageType = DamageType.Neutral)
    {
        var entity = context.CreateEntity();
        entity.AddTarget(target);
        entity.AddDamage(damageValue);
        entity.AddPosition(target.position.value);
        entity.AddDamageType(damageType);
        return entity;
    }

    public static CombatEntity CreateDamage(this CombatContext context, GameEntity source, GameEntity target, int damageValue, DamageType damageType = DamageType.Neutral)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddDamage(damageValue);
        entity.AddPosition(target.position.value);
        entity.AddDamageType(damageType);
        return entity;
    }

    public static CombatEntity CreateManaRegenEntity(this CombatContext context, GameEntity source, int regenAmount)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddManaRegen(regenAmount);
        return entity;
    }

    /// <summary>
    /// Pairs one source with the list of entities it senses; CreateSensedBy below is the mirror
    /// form, pairing one target with the sources that sense it.
    /// </summary>
    public static CombatEntity CreateSensor(this CombatContext context, GameEntity source, ref List<GameEntity> targets)
    {
        var entity = context.CreateEntity();
        entity.AddSensor(source, targets);
        return entity;
    }

    public static CombatEntity CreateSensedBy(this CombatContext context, GameEntity target, ref List<GameEntity> sources)
    {
        var entity = context.CreateEntity();
        entity.AddSensedBy(target, sources);
        return entity;
    }

    public static CombatEntity CreateHeal(this CombatContext context, GameEntity target, int healAmount)
    {
        var entity = context.CreateEntity();
        entity.AddTarget(target);
        entity.AddHeal(healAmount);
        return entity;
    }

    /// <summary>
    /// Carries only the caster and a slot index, with no spell data or caster stats.
    /// </summary>
    public static CombatEntity CreatePlayerSpellCommand(this CombatContext context, GameEntity source, int index)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddSpellSlot(index);
        return entity;
    }

    public static CombatEntity CreateSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel = 1, float delay = 0)
    {
        // The entity goes into the shared combat context, not the context the method was called
        // on; CreateSpellCastEntity does the same.
        CombatContext combatContext = Contexts.sharedInstance.combat;

        var entity = combatContext.CreateEntity();
        // Position comes from the source's 2D rigidbody rather than its position component, so the
        // caster needs a rigidbody2D component.
        entity.AddPosition(source.rigidbody2D.value.position);
        entity.AddSource(source);
        entity.AddSpellData(data);
        entity.AddSpellLevel(spellLevel);
        entity.isSpellCommand = true;
        // A delay of exactly zero adds no timer; any other value, negative included, adds one.
        // Stats are then read live from the caster at this moment.
        if (delay != 0)
        {
            entity.AddTimer(delay, true);
        }
        combatContext.AppendCasterStatsComponent(entity, source);
        return entity;
    }

    public static CombatEntity CreateSpellCastEntity(this CombatContext context, GameEntity source, Collider2D spellCollider, SpellData data, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        CombatContext combatContext = Contexts.sharedInstance.combat;

        var entity = combatContext.CreateEntity();
        entity.AddSource(source);
        // Entity position is the caster's position; spellPosition is stored apart from it exactly
        // as passed.
        entity.AddPosition(source.position.value);
        entity.AddCollider(spellCollider);
        entity.AddSpellData(data);
        entity.AddSpellLevel(spellLevel);
        combatContext.AppendCasterStatsComponent(entity, casterStats);
        entity.AddSpellPosition(spellPosition);
        return entity;
    }

    /// <summary>
    /// The two overloads differ in stats source and position. This one copies a cached stats
    /// component and adds no position; the next reads stats live from the source and takes an
    /// explicit position.
    /// </summary>
    public static CombatEntity StartSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel, SpellCasterStatsComponent casterStats)
    {
        var entity = context.CreateEntity();
        entity.isSpell = true;
        entity.AddSource(source);
        entity.AddSpellData(data);
        entity.AddSpellLevel(spellLevel);
        context.AppendCasterStatsComponent(entity, casterStats);
        return entity;
    }

    public static CombatEntity StartSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.isSpell = true;
        entity.AddSource(source);
        entity.AddSpellData(data);
        entity.AddSpellLevel(spellLevel);
        context.AppendCasterStatsComponent(entity, source);
        entity.AddPosition(position);

        return entity;
    }

    public static CombatEntity CreateSpellHitEntity(this CombatContext context, Vector3 position, GameEntity source, GameEntity target, SpellData spellData, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition, DamageType damageType = DamageType.Neutral)
    {
        var entity = context.CreateEntity();
        entity.isSpellHit = true;
        entity.AddPosition(position);
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellData(spellData);
        entity.AddSpellLevel(spellLevel);
        entity.AddDamageType(damageType);
        context.AppendCasterStatsComponent(entity, casterStats);
        entity.AddSpellPosition(spellPosition);
        return entity;
    }

    public static CombatEntity CreateSpellAreaCommand(this CombatContext context, GameEntity source, GameEntity target, SpellData spellData, int spellLevel, bool enterArea, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellData(spellData);
        entity.AddSpellLevel(spellLevel);
        entity.AddSpellAreaCommand(enterArea);
        context.AppendCasterStatsComponent(entity, casterStats);
        entity.AddSpellPosition(spellPosition);
        return entity;
    }
    
    ///<summary> Read and apply caster stats from the GameEntity </summary>
    private static void AppendCasterStatsComponent(this CombatContext context, CombatEntity entity, GameEntity caster)
    {
        // A caster without passive stats gets a healing buff of 0; every other value needs the
        // caster's stats component. Argument order must match AddSpellCasterStats: the seventh
        // slot is the healing buff, which the cached overload below fills from healingBuff.
        var healpawBuff = caster.hasPassiveStats ? caster.passiveStats.healpawBuff.Value : 0;

        entity.AddSpellCasterStats(
            caster.stats.magic.Value,
            caster.stats.fireElementBuff.Value,
            caster.stats.iceElementBuff.Value,
            caster.stats.lightningElementBuff.Value,
            caster.stats.arcaneElementBuff.Value,
            caster.stats.physicalBuff.Value,
            healpawBuff,
            caster.stats.royalElementBuff.Value,
            caster.stats.magicBuff.Value
            );
    }

    ///<summary> Read and apply caster stats from another cached entity </summary>
    public static void AppendCasterStatsComponent(this CombatContext context, CombatEntity entity, SpellCasterStatsComponent casterStats)
    {
        // Field order mirrors the live overload above, so values pass from one spell entity's
        // stats to the next in the same slots.
        entity.AddSpellCasterStats(
            casterStats.magicStat,
            casterStats.fireElementBuff,
            casterStats.iceElementBuff,
            casterStats.lightningElementBuff,
            casterStats.arcaneElementBuff,
            casterStats.physicalBuff,
            casterStats.healingBuff,
            casterStats.royalElementBuff,
            casterStats.magicBuff
            );
    }

    public static CombatEntity CreateSingleSpellEffect(this CombatContext context, GameEntity target, GameEntity source, InstantEffect spellEffect, SpellData spellData, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellInstantEffect(spellEffect);
        entity.AddSpellLevel(spellLevel);
        entity.AddSpellData(spellData);
        context.AppendCasterStatsComponent(entity, casterStats);
        entity.AddSpellPosition(spellPosition);

        return entity;
    }

    public static CombatEntity CreateOverTimeSpellEffect(this CombatContext context, GameEntity target, GameEntity source, OverTimeEffect spellEffect, SpellData spellData, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellOverTimeEffect(spellEffect);
        entity.AddSpellLevel(spellLevel);
        entity.isSpellEffectProcessed = false;
        entity.AddSpellData(spellData);
        context.AppendCasterStatsComponent(entity, casterStats);
        entity.AddSpellPosition(spellPosition);

        var tick = spellEffect.tick;
        var duration = spellEffect.duration;

        // The timer runs for the effect's full duration. Ticks are added only for a positive
        // interval, with both arguments set to it: tick 0.5 and duration 3 give a timer of 3 and
        // ticks (0.5, 0.5), while tick 0 leaves a duration-only effect.
        entity.AddTimer(duration, true);
        if (tick > 0)
        {
            entity.AddSpellTicks(tick, tick);
        }

        return entity;
    }

    public static CombatEntity CreateSpellStatusStack(this CombatContext context, GameEntity target)
    {
        var entity = context.CreateEntity();
        // Each stack starts with its own new empty entry list.
        entity.AddSpellStatusStack(target, new List<SpellStatusStackEntry>());
        return entity;
    }

    public static void SetSpellAnimationEventsActive(this CombatContext context, bool active)
    {
        // Applies the same flag to every entity with a spell view controller; with none present
        // nothing happens.
        CombatEntity[] entities = context.GetEntities(CombatMatcher.SpellViewController);
        foreach (CombatEntity e in entities)
        {
            e.spellViewController.value.SetAnimationEventsActive(active);
        }
    }

    public static void ClearActiveSpells(this CombatContext context)
    {
        // Calls Destroy on every spell view controller. The loop walks an array fetched before it
        // starts, so entities leaving the group during destruction do not disturb it.
        CombatEntity[] entities = context.GetEntities(CombatMatcher.SpellViewController);
        foreach (CombatEntity e in entities)
        {
            e.spellViewController.value.Destroy();
        }
    }

    public static CombatEntity CreateProjectileHit(this CombatContext context, GameEntity projectile, GameEntity target)
    {
        var entity = context.CreateEntity();

        // Ownerless projectiles, such as those from CreateTurretProjectile, yield a hit with no
        // source component, so a projectile hit may lack one.
        if (projectile.hasOwner)
        {
            entity.AddSource(projectile.owner.value);
        }
        entity.AddTarget(target);
        entity.isProjectileHit = true;

        // Copies the projectile's stats field by field onto the hit, so the projectile must carry
        // projectile stats, including the percentage-damage values turrets set.
        entity.AddProjectileStats(
            projectile.projectileStats.damage,
            projectile.projectileStats.damageBuff,
            projectile.projectileStats.usePercentageDamage,
            projectile.projectileStats.percentageDamageToPlayer,
            projectile.projectileStats.percentageDamageToEnemy, 
            projectile.projectileStats.elementalType);

        return entity;
    }
}
