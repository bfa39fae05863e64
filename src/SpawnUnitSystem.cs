/*
 * Turns each game entity that has both a spawn command and a unit into a playable unit. It adds
 * movement, size, a ranged or melee weapon from the game config, stats built from the unit data
 * (unless stats already exist), health, optional mana, and position and facing from the spawn
 * command. Player-controlled units also get passive stats, config-based charge and attack ranges,
 * and the active flag; the non-AI player also moves the camera. Other units become grid elements
 * with their own attack range. The level from the spawn command is then applied through
 * ScriptingUtils.UpdateUnitStats, and player max mana is recomputed from the attained spells.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

/// <summary>
/// This system initialises the components of a spawned unit entity.
/// </summary>
public class SpawnUnitSystem : ReactiveSystem<GameEntity>
{
    private FrameworkContext frameworkContext;
    private ConfigContext configContext;
    private GameStateContext gameStateContext;

    /// <summary>
    /// The game context feeds the reactive collector; the other contexts supply the camera service
    /// and the weapon and range settings.
    /// </summary>
    public SpawnUnitSystem(Contexts contexts) : base(contexts.game)
    {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            e.AddMoveSpeed(0f);
            e.AddMoveDirection(Vector2.zero);
            e.AddSize(e.unit.data.size);
            
            // The unit data's isRanged flag chooses between the two logical weapons in the
            // config's weapon settings.
            if (e.unit.data.isRanged)
            {
                e.AddWeapon(configContext.gameConfig.value.weaponSettings.logicalRangedWeapon);
            }
            else
            {
                e.AddWeapon(configContext.gameConfig.value.weaponSettings.logicalMeleeWeapon);
            }

            // Stats are built only when the entity has none yet, so stats set before the spawn is
            // processed are kept rather than overwritten.
            if (!e.hasStats)
            {
                e.AddStats(new IntStat(e.unit.data.health, 1, int.MaxValue), // health
                    new IntStat(e.unit.data.mana, 1, int.MaxValue), // mana
                    new IntStat(e.unit.data.attack, 1, int.MaxValue), // attack
                    new IntStat(e.unit.data.magic, 1, int.MaxValue), // magic
                    new IntStat(e.unit.data.defence, 0, int.MaxValue), // defence
                    new IntStat(0, int.MinValue, int.MaxValue), // absorb
                    new FloatStat(e.unit.data.moveSpeed, 0f, float.MaxValue), // moveSpeed
                    new FloatStat(e.unit.data.rollDistance, 0f, float.MaxValue), // rollDistance
                    new IntStat(100, 0, 100), //timeStrength
                    new IntStat(0, -100, 600), //regen
                    new IntStat(e.unit.data.fireElementResistance, int.MinValue, 100), //fire resistance
                    new IntStat(e.unit.data.iceElementResistance, int.MinValue, 100), //ice resistance
                    new IntStat(e.unit.data.lightningElementResistance, int.MinValue, 100), //lighting
                    new IntStat(e.unit.data.arcaneElementResistance, int.MinValue, 100), //arcane
                    new IntStat(e.unit.data.physicalResistance, int.MinValue, 100), //physical resistance
                    new IntStat(e.unit.data.royalResistance, int.MinValue, 100), //royal resistance,
                    new IntStat(0, int.MinValue, int.MaxValue), // passive health
                    new IntStat(0, int.MinValue, int.MaxValue), // passive mana
                    new IntStat(0, int.MinValue, int.MaxValue), // passive attack
                    new IntStat(0, int.MinValue, int.MaxValue), // passive magic
                    new IntStat(0, int.MinValue, int.MaxValue), // passive defence
                    new IntStat(0, int.MinValue, int.MaxValue), // passive regen
                    new IntStat(0, int.MinValue, int.MaxValue), // passive time
                    e.unit.data.elementalType
                );
            }

            // Health starts from the stats' current health Value, read before the level is applied
            // further down.
            e.AddHealth(e.stats.health.Value);

            // Only units with positive base mana get a Mana component; units with zero mana have
            // none.
            if (e.unit.data.mana > 0)
            {
                e.AddMana(e.unit.data.mana);
            }

            // The spawn point is used both as the position and as a teleport command, which
            // TeleportUnitSystem acts on once the entity has a Rigidbody2D and a View.
            e.AddTeleportCommand(e.spawnCommand.position);
            e.AddPosition(e.spawnCommand.position);
            e.AddFacing(e.spawnCommand.facing);
            e.AddUnitFlags(UnitFlags.None);
            e.AddSpellFlags(SpellFlags.None);
            

            if (e.isPlayerControlled)
            {
                // Player passive stats start at 0, except passive defence and passive absorb,
                // which start at 100.
                e.AddPassiveStats(
                    new IntStat(0, int.MinValue, int.MaxValue), // passive health
                    new IntStat(0, int.MinValue, int.MaxValue), // passive mana
                    new IntStat(0, int.MinValue, int.MaxValue), // passive attack
                    new IntStat(0, int.MinValue, int.MaxValue), // passive magic
                    new IntStat(100, int.MinValue, int.MaxValue), // passive defence
                    new IntStat(100, int.MinValue, int.MaxValue), // passive absorb
                    new IntStat(0, int.MinValue, int.MaxValue), // passive regen
                    new IntStat(0, int.MinValue, int.MaxValue) // passive time
                );
                
                // Only the human player snaps the camera, so an AI-controlled player unit never
                // moves it.
                if (!e.isAIPlayer)
                {
                    frameworkContext.cameraService.value.MoveCameraInstantlyToPosition(e.spawnCommand.position);
                }
                
                e.isActive = true;
                e.AddChargeRange(configContext.gameConfig.value.normalWeaponChargeRange);
                e.AddAttackRange(configContext.gameConfig.value.normalWeaponAttackRange);
            }
            else
            {
                // Non-player units take their attack range from the unit data instead of the
                // shared config value used for players.
                e.isGridElement = true;
                e.AddAttackRange(e.unit.data.attackRange);
            }

            
            // The level is stored as a component before UpdateUnitStats receives it, so later stat
            // refreshes can reuse the same level.
            var unitLevel = e.spawnCommand.level;

            e.AddUnitLevel(unitLevel);
            ScriptingUtils.UpdateUnitStats(e, unitLevel);

            if (e.isPlayerControlled)
            {
                // For players, the base mana is replaced by Formula.GetPlayerMaxMana of the unit's
                // mana and the attained spells, and then current mana is filled to the new stat
                // Value.
                e.stats.mana.baseValue = Formula.GetPlayerMaxMana(e.unit.data.mana,
                    Contexts.sharedInstance.gameState.spellsAttainedList.value);

                e.mana.value = e.stats.mana.Value;
            }
            
            // The spawn command is removed last because every step above reads its position,
            // facing or level.
            e.RemoveSpawnCommand();
        }
    }

    /// <summary>
    /// The filter checks both components again, because either may have been removed after the
    /// collector picked the entity up.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasSpawnCommand && entity.hasUnit;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.SpawnCommand, GameMatcher.Unit));
    }
}
