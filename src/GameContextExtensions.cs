/*
 * Creates game-context entities for units, spawners, collectibles, spike traps, triggers,
 * unit-flag commands, projectiles and mana feedback, plus helpers that act on every monster,
 * projectile or damage trigger at once. Player, monster and NPC creation all route through
 * CreateUnit, which attaches the unit data and a spawn command; only NPCs get stats here. The
 * turret and homing projectile variants call CreateProjectileCommand and then add their own
 * components. Whether that call fills in damage stats and a hit filter depends on whether an owner
 * is given. Several methods reach Contexts.sharedInstance directly for config, audio or the game
 * context.
 */
using System.Linq;
using UnityEngine;
using Agent = UnityEngine.AI.NavMeshAgent;
using CatQuest.Data;

// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class GameContextExtensions
{
    public static GameEntity CreatePlayer(this GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        var entity = CreateUnit(context, data, level, position, facing, duration);
        entity.isPlayerControlled = true;
        return entity;
    }

    public static GameEntity CreateMonster(this GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        // Only the upper end is clamped: level 250 becomes 200, 50 stays 50, and zero or negative
        // levels pass through.
        level = Mathf.Min(level, 200); // HARD MAX MONSTER LEVEL CAP !!
        var entity = CreateUnit(context, data, level, position, facing, duration);
        entity.isMonster = true;
        return entity;
    }

    public static GameEntity CreateNPC(this GameContext context, UnitData data, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        // NPCs always spawn at level 1 and, unlike players and monsters here, get their stats at
        // once from the unit data just attached.
        var entity = CreateUnit(context, data, 1, position, facing, duration);
        // Argument order must match AddStats: 23 stats, then the elemental type. Health, mana,
        // attack and magic are floored at 1 and defence at 0. The six resistances are capped at
        // 100 with no floor. The ninth stat starts at 100 within 0 to 100, the tenth at 0 within
        // -100 to 600, and the trailing seven at 0 unbounded.
        entity.AddStats(
           new IntStat(entity.unit.data.health, 1, int.MaxValue),  // max
           new IntStat(entity.unit.data.mana, 1, int.MaxValue),    // max
           new IntStat(entity.unit.data.attack, 1, int.MaxValue),
           new IntStat(entity.unit.data.magic, 1, int.MaxValue),
           new IntStat(entity.unit.data.defence, 0, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new FloatStat(entity.unit.data.moveSpeed, 0, float.MaxValue),
           new FloatStat(entity.unit.data.rollDistance, 0, float.MaxValue),
           new IntStat(100, 0, 100),
           new IntStat(0, -100, 600),
           new IntStat(entity.unit.data.fireElementResistance, int.MinValue, 100),
           new IntStat(entity.unit.data.iceElementResistance, int.MinValue, 100),
           new IntStat(entity.unit.data.lightningElementResistance, int.MinValue, 100),
           new IntStat(entity.unit.data.arcaneElementResistance, int.MinValue, 100),
           new IntStat(entity.unit.data.physicalResistance, int.MinValue, 100),
           new IntStat(entity.unit.data.royalResistance, int.MinValue, 100),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           new IntStat(0, int.MinValue, int.MaxValue),
           entity.unit.data.elementalType);
        entity.isNPC = true;
        return entity;
    }

    /// <summary>
    /// Shared by the three unit factories; the spawn command carries level, position, facing and
    /// duration for whatever performs the spawn.
    /// </summary>
    static GameEntity CreateUnit(GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration)
    {
        var entity = context.CreateEntity();
        entity.AddUnit(data);
        entity.AddSpawnCommand(level, position, facing, duration);
        return entity;
    }

    public static GameEntity CreateUnitSpawner(this GameContext context, UnitSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddPosition(spawner.transform.position);
        // Only respawning spawners get a timer, set to the respawn time; quest spawners below
        // never do. Both kinds pass the spawner, its configured count and a starting 0.
        if (spawner.respawn)
        {
            entity.AddTimer(spawner.respawnTime, false);
        }
        entity.AddSpawner(spawner, spawner.count, 0);

        return entity;
    }

    public static GameEntity CreateQuestSpawner(this GameContext context, UnitSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddPosition(spawner.transform.position);
        entity.isQuestSpawner = true;
        entity.AddSpawner(spawner, spawner.count, 0);

        return entity;
    }

    public static GameEntity CreateVFX(this GameContext context, VFXData data, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.AddVFX(data, null);
        entity.AddPosition(position);
        return entity;
    }

    /// <summary>
    /// Unlike CreateCollectibleDrop, these two mark the pickup as already taken and set no
    /// spawn-animation flag.
    /// </summary>
    public static GameEntity GoldDropPickup(this GameContext context, int amount, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.isCollectibleGold = true;
        entity.AddCollectibleAmount(amount);
        entity.isCollectibleTaken = true;
        entity.AddPosition(position);
        return entity;
    }

    public static GameEntity ExpDropPickup(this GameContext context, int amount, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.isCollectibleExp = true;
        entity.AddCollectibleAmount(amount);
        entity.isCollectibleTaken = true;
        entity.AddPosition(position);
        return entity;
    }

    public static GameEntity CreateCollectibleDrop(this GameContext context, Collectible.CollectibleType type, Vector3 position, int amount, bool animated)
    {
        var entity = context.CreateEntity();
        entity.AddCollectibleAmount(amount);
        entity.AddPosition(position);
        // Types other than GOLD and EXP get neither flag, leaving only amount, position and the
        // animation flag.
        switch (type)
        {
            case Collectible.CollectibleType.GOLD:
                entity.isCollectibleGold = true;
                break;

            case Collectible.CollectibleType.EXP:
                entity.isCollectibleExp = true;
                break;
        }

        entity.isCollectibleSpawnWithAnimation = animated;
        return entity;
    }

    /// <summary>
    /// Wraps an existing collectible object and flags the entity by that object's own type; other
    /// types get no flag.
    /// </summary>
    public static GameEntity ReturnCollectible(this GameContext context, Collectible collectible)
    {
        var entity = context.CreateEntity();
        entity.AddCollectibleObject(collectible);
        switch (collectible.type)
        {
            case Collectible.CollectibleType.EXP:
                entity.isCollectibleExp = true;
                break;

            case Collectible.CollectibleType.GOLD:
                entity.isCollectibleGold = true;
                break;
        }
        return entity;
    }

    public static GameEntity SpawnSpikeTrap(this GameContext context, SpikeTrapSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddSpikeTrapSpawner(spawner);
        return entity;
    }

    public static GameEntity CreateActiveSpikeTrap(this GameContext context, SpikeTrapBehaviour trap)
    {
        var entity = context.CreateEntity();
        entity.AddSpikeTrap(trap);
        entity.AddView(trap.gameObject, trap.transform);
        return entity;
    }

    /// <summary>
    /// Removes only the view from the spawner's entity and leaves the entity itself alive. It does
    /// nothing when no entity was spawned or when the entity has no view.
    /// </summary>
    public static void DespawnSpikeTrap(this GameContext context, SpikeTrapSpawner spawner)
    {
        if (spawner.spawnedEntity != null && spawner.spawnedEntity.hasView)
        {
            spawner.spawnedEntity.RemoveView();
        }
    }

    public static GameEntity CreateTrigger(this GameContext context, GameTrigger trigger)
    {
        var entity = context.CreateEntity();
        entity.AddTrigger(trigger);
        return entity;
    }

    public static void RemoveTrigger(this GameContext context, GameTrigger trigger)
    {
        // Finds the entity through the trigger lookup; a trigger with no entity is ignored.
        var entity = context.GetEntityWithTrigger(trigger);
        if (entity != null)
        {
            entity.RemoveTrigger();
            entity.Destroy();
        }
    }

    public static GameEntity CreateSetUnitFlagCommand(this GameContext context, GameEntity target, UnitFlags flags)
    {
        var entity = context.CreateEntity();
        entity.AddSetUnitFlags(flags, target);
        return entity;
    }

    /// <summary>
    /// Same command as CreateSetUnitFlagCommand plus a timer of the given duration.
    /// </summary>
    public static GameEntity CreateTimedSetUnitFlagCommand(this GameContext context, GameEntity target, UnitFlags flags, float duration)
    {
        var entity = CreateSetUnitFlagCommand(context, target, flags);
        entity.AddTimer(duration, true);
        return entity;
    }

    public static GameEntity CreateProjectileCommand(this GameContext context, ProjectileCommand command, ProjectileLaunchParams launchParams, GameEntity owner, Vector3 position, Vector3 targetPosition)
    {
        var entity = context.CreateEntity();
        // A null owner adds no owner, projectile stats or unit filter here; CreateTurretProjectile
        // passes null and adds its own.
        if (owner != null)
        {
            entity.AddOwner(owner);
            // Add projectile stats for the damage
            var damageMul = 1f;
            // Monsters use the multiplier from their unit data. Any other owner is treated as a
            // player character and must have a playerCharacter component with an equipped weapon.
            if (owner.isMonster)
            {
                damageMul = owner.unit.data.projectileDamageMultiplier;
            }
            else
            {
                EquippedItem wpn = ScriptingUtils.GetEquippedItemOnCharacter(owner.playerCharacter.value, EquipmentPartType.Weapon);
                damageMul = wpn.equipment.itemData.projectileDamageMultiplier;
            }
            // Damage is the owner's magic times the multiplier, rounded: magic 40 with multiplier
            // 1.25 gives 50. The elemental buff is taken from the owner's stats for the owner's
            // own element.
            int damage = Mathf.RoundToInt(owner.stats.magic.Value * damageMul);
            entity.AddProjectileStats(damage, Utils.GetElementalBuff(owner.stats, owner.stats.elementalType), false, 0, 0, owner.stats.elementalType);

            // The filter names the side the projectile may hit: a player's shots hit monsters, a
            // monster's shots hit players.
            entity.AddUnitTypeFilter(owner.isPlayerControlled ? UnitTypes.Monster : UnitTypes.Player);
        }
        entity.AddProjectileCommand(command);
        entity.AddProjectileLaunchParams(launchParams);
        entity.AddPosition(position);
        entity.AddProjectileTargetPosition(targetPosition);

        return entity;
    }

    public static GameEntity CreateTurretProjectile(this GameContext context, ProjectileLaunchParams launchParams, Vector3 position, Vector3 targetPosition, float speed, float percentageDamageToPlayer, float percentageDamageToEnemy, ElementalType damageElement = ElementalType.Arcane)
    {
        // A null owner skips the owner-based stats and filter, so the turret supplies its own. It
        // sets no flat damage, switches percentage damage on with the given shares, and uses a
        // filter covering both monsters and players. Hits from these carry no source, since
        // CreateProjectileHit sets one only for owned projectiles.
        var entity = CreateProjectileCommand(context, ProjectileCommand.Spawn, launchParams, null, position, targetPosition);
        entity.AddMoveSpeed(speed);
        entity.AddMoveSpeedMultiplier(1f);
        entity.AddProjectileStats(0, 0, true, percentageDamageToPlayer, percentageDamageToEnemy, damageElement);
        entity.AddUnitTypeFilter(UnitTypes.Monster | UnitTypes.Player);
        return entity;
    }

    public static GameEntity CreateHomeToTargetProjectile(this GameContext context, ProjectileLaunchParams launchParams, GameEntity owner, Vector3 position, GameEntity targetEntity)
    {
        // The initial target position is read from the target's view transform, so the target must
        // have a view; the target entity is also stored on the projectile.
        var entity = CreateProjectileCommand(context, ProjectileCommand.Spawn, launchParams, owner, position, targetEntity.view.transform.position);
        entity.AddProjectileTargetEntity(targetEntity);
        return entity;
    }

    public static GameEntity CreateProjectileAttack(this GameContext context, GameEntity source, ProjectileLaunchParams launchParams)
    {
        var entity = context.CreateEntity();
        entity.AddProjectileAttack(source);
        entity.AddProjectileLaunchParams(launchParams);
        return entity;
    }

    public static void ClearSpawnedProjectiles(this GameContext context)
    {
        // Projectiles are not destroyed here; each one's state is marked as arrived at its target,
        // so every projectile entity must have a projectile state.
        GameEntity[] entities = context.GetEntities(GameMatcher.Projectile);
        foreach (GameEntity e in entities)
        {
            e.projectileState.arrivedAtTarget = true;
        }
    }

    public static GameEntity CreateManaText(this GameContext context, Vector3 position, int amount)
    {
        GameEntity manaTextEntity = context.CreateEntity();
        manaTextEntity.AddPosition(position);
        manaTextEntity.AddManaAmount(amount);
        return manaTextEntity;
    }

    /// <summary>
    /// Ignores the context it is called on and uses the shared game context, pairing the mana text
    /// with the configured sound and VFX at the same position.
    /// </summary>
    public static void CreateManaRegenVFX(this GameContext context, Vector3 position, int value)
    {
        Contexts.sharedInstance.game.CreateManaText(position, value);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.manaPawSFX);
        Contexts.sharedInstance.game.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.manaVFXData, position);
    }

    public static void UpdateUnitWaterWalkingSpeed(this GameContext context, GameEntity unit, bool isOnWater)
    {
        // The stored modifier handle keeps at most one water modifier on the move-speed stat.
        // Repeated calls with the same flag change nothing, and leaving water removes exactly the
        // modifier that was added.
        if (isOnWater)
        {
            if (!unit.hasWaterWalkingStatMod)
            {
                var modifier = unit.stats.moveSpeed.AddModifier(Contexts.sharedInstance.config.gameConfig.value.waterWalkingSpdMod);
                unit.AddWaterWalkingStatMod(modifier);
            }
        }
        else
        {
            if (unit.hasWaterWalkingStatMod)
            {
                unit.stats.moveSpeed.RemoveModifier(unit.waterWalkingStatMod.value);
                unit.RemoveWaterWalkingStatMod();
            }
        }
    }

    public static void ResetAllEnemyHP(this GameContext context)
    {
        var entities = context.GetEntities(GameMatcher.Monster);
        foreach (GameEntity g in entities)
        {
            // Sets each monster's health back to its health stat value, the slot marked max in
            // CreateNPC's stats layout.
            g.ReplaceHealth(g.stats.health.Value);
        }
    }

    public static void ResetAllDamageTriggers(this GameContext context)
    {
        // Entities stay as they are; only each trigger object is reset.
        foreach (GameEntity g in context.GetEntities(GameMatcher.DamageTrigger))
        {
            g.damageTrigger.value.DoReset();
        }
    }
}
