/*
 * Converts melee attack hits into damage entities each frame. For every AttackHit with a source
 * and target, it picks a hit sound, rumbles the attacking player, skips targets that cannot take
 * damage, and computes damage with the critical multiplier. It then creates a new combat entity
 * carrying source, target, position, damage and damage type. Player attackers may also heal
 * through life steal and drop stolen gold. Hit sounds are gathered in four flags during the loop,
 * so each plays at most once per frame however many hits land.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using UnityEngine;

public sealed class ResolveAttackSystem : IExecuteSystem
{
    private readonly ConfigContext configContext;
    private readonly CombatContext combatContext;
    private readonly AudioContext audioContext;
    private IGroup<CombatEntity> entities;

    private bool playNormalHit;
    private bool playStrongHit;
    private bool playWeakHit;
    private bool playShieldedHit;

    public ResolveAttackSystem(Contexts contexts)
    {
        configContext = contexts.config;
        combatContext = contexts.combat;
        audioContext = contexts.audio;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.AttackHit, CombatMatcher.Source, CombatMatcher.Target));
    }

    public void Execute()
    {
        ResetHitSFXRequirements();

        foreach (var combatEntity in entities)
        {
            var entity = combatContext.CreateEntity();

            var source = combatEntity.source.value;
            var target = combatEntity.target.value;

            var damageType = combatEntity.damageType.value;
            // The sound is picked before the invincibility check, so hits on targets that cannot
            // take damage still make a sound.
            UpdateSoundToPlay(damageType, combatEntity.isCriticalHit);

            if (combatEntity.hasSource)
            {
                var src = combatEntity.source.value;
                if (src.isPlayerControlled)
                    VibrationController.Instance.LightRumble(src.playerId.value);
            }

            // Check if the target is invincible and cannot take damage
            if (Utils.HasUnitFlag(target.unitFlags.value, UnitFlags.CannotTakeDamage))
            {
                combatEntity.markedForCleanup = true;
                continue;
            }

            // Example: base damage 7 with a critical multiplier of 1.5 gives 10.5, floored to 10;
            // non-critical hits use a multiplier of 1.
            var damage = Mathf.FloorToInt(CalculateDamage(source, target) * (combatEntity.isCriticalHit ? configContext.gameConfig.value.criticalDamageMultiplier : 1f));
            if (damage > 0)
            {
                // Only hits that deal damage mark the target with the attacker's element.
                target.ReplaceElementalHit(source.stats.elementalType);
            }

            entity.AddSource(source);
            entity.AddTarget(target);
            entity.AddPosition(combatEntity.position.value);
            entity.AddDamage(damage);
            entity.isCriticalHit = combatEntity.isCriticalHit;
            entity.AddDamageType(damageType);

            if (source.isPlayerControlled && source.passiveStats.lifeSteal.Value > 0)
            {
                // Example: damage 25 with 10 life steal heals 2.5, cast to 2; damage 5 heals 0.5,
                // raised to 1. Every stealing hit therefore heals at least 1, even one that deals
                // no damage.
                var heal = damage * (source.passiveStats.lifeSteal.Value / 100.0f);
                heal = Mathf.Max(1.0f, heal);
                combatContext.CreateHeal(source, (int)heal);
            }

            if (source.isPlayerControlled && source.passiveStats.goldSteal.Value > 0)
            {
                Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.goldPickUp);
                Contexts.sharedInstance.game.GoldDropPickup(source.passiveStats.goldSteal.Value, combatEntity.position.value);
            }

            // Just destroy the attack hit since damage has been created.
            combatEntity.markedForCleanup = true;
        }

        PlayHitSFX();
    }

    /// <summary>
    /// Starts from the source's attack, raised for player attackers holding a long weapon: attack
    /// 10 with a multiplier of 1.25 gives 12.5, rounded up to 13. Defence only counts for
    /// player-controlled targets, so monsters defend with 0. Buff and resistance both use the
    /// attacker's element.
    /// </summary>
    private int CalculateDamage(GameEntity source, GameEntity target)
    {
        var attack = source.stats.attack.Value;
        var elementalType = source.stats.elementalType;
        var elementalBuff = Utils.GetElementalBuff(source.stats, elementalType);
        var elementalResistance = Utils.GetElementalResistance(target.stats, elementalType);
        var defence = 0;

        if (target.isPlayerControlled)
        {
            defence = target.stats.defence.Value;
        }

        if (source.isPlayerControlled)
        {
            var character = source.playerCharacter.value;
            
            var weapon = ScriptingUtils.GetEquippedItemOnCharacter(character, EquipmentPartType.Weapon);

            if (weapon.equipment != null)
            {
                if (weapon.equipment.itemData.isLongWeapon)
                {
                    var longWeaponMultiplier = configContext.gameConfig.value.weaponSettings.longWeaponDamageMultiplier;
                    attack = Mathf.CeilToInt(attack * longWeaponMultiplier);
                }
            }
        }

        var damage = Formula.CalculateDamage(attack, elementalBuff, elementalResistance, defence, target.stats.shielding.Value);

        return damage;
    }

    #region SFX

    private void ResetHitSFXRequirements()
    {
        playNormalHit = playStrongHit = playWeakHit = playShieldedHit = false;
    }

    /// <summary>
    /// Neutral critical hits use the strong sound; any other damage type sets no flag.
    /// </summary>
    private void UpdateSoundToPlay(DamageType damageType, bool isCriticalHit)
    {
        switch (damageType)
        {
            case DamageType.Strong:
                playStrongHit = true;
                break;
            case DamageType.Weak:
                playWeakHit = true;
                break;
            case DamageType.Shielded:

                playShieldedHit = true;
                break;
            case DamageType.Neutral:
                if (isCriticalHit) playStrongHit = true;
                else playNormalHit = true;
                break;
        }
    }

    private void PlayHitSFX()
    {
        if (playNormalHit)
            audioContext.CreateSFX(configContext.gameConfig.value.monsterHit);
        if (playStrongHit)
            audioContext.CreateSFX(configContext.gameConfig.value.strongMonsterHit);
        if (playWeakHit)
            audioContext.CreateSFX(configContext.gameConfig.value.weakMonsterHit);
        if (playShieldedHit)
            audioContext.CreateSFX(configContext.gameConfig.value.shieldedHit);
    }

    #endregion
}
