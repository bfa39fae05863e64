/*
 * Resolves projectile hits each frame. While the game is paused, every hit projectile is destroyed
 * with no effect. Otherwise a damage entity is created unless the target cannot take damage,
 * player-fired projectiles grant mana and may trigger a royal smash, and the projectile is
 * destroyed. Damage is either a percentage of the target's health or the normal formula applied to
 * the projectile's own stats. As in melee resolution, hit sounds are gathered in flags and each
 * plays at most once per frame.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using UnityEngine;
using System;
public sealed class ResolveProjectileHitSystem : IExecuteSystem
{
    private ConfigContext configContext;
    private CombatContext combatContext;
    private AudioContext audioContext;
    private GameContext gameContext;
    private GameStateContext stateContext;
    private IGroup<CombatEntity> entities;

    private bool playNormalHit;
    private bool playStrongHit;
    private bool playWeakHit;
    private bool playShieldedHit;

    /// <summary>
    /// Read once from config in the constructor; later config changes are not picked up.
    /// </summary>
    private int manaRegenPerSwing;

    public ResolveProjectileHitSystem(Contexts contexts)
    {
        configContext = contexts.config;
        combatContext = contexts.combat;
        audioContext = contexts.audio;
        gameContext = contexts.game;
        stateContext = contexts.gameState;
        manaRegenPerSwing = contexts.config.gameConfig.value.manaRegenPerSwing;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Target, CombatMatcher.ProjectileHit));
    }

    public void Execute()
    {
        ResetHitSFXRequirements();

        foreach (var e in entities)
        {
            // If the game is paused, just destroy the projectile.
            if (stateContext.pause.flags != PauseFlags.None)
            {
                e.isDestroyed = true;
                continue;
            }

            var damage = 0;
            // Percentage projectiles get DamageType.None, which sets no sound flag below.
            var damageType = e.projectileStats.usePercentageDamage ? DamageType.None : Utils.GetDamageType(e.projectileStats.elementalType, e.target.value);

            if (!Utils.HasUnitFlag(e.target.value.unitFlags.value, UnitFlags.CannotTakeDamage))
            {
                // Some spells deal percentage damage to the target instead.
                if (e.projectileStats.usePercentageDamage && !Utils.HasUnitFlag(e.target.value.unitFlags.value, UnitFlags.CannotGetHitByTurret))
                {
                    int health = e.target.value.stats.health.Value;
                    if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer && e.target.value.isMonster)
                    {
                        // Example: 100 health with a co-op modifier of 1.5 is treated as 150, so
                        // the same percentage removes more from monsters in two-player mode.
                        health = Mathf.CeilToInt(health * Contexts.sharedInstance.config.gameConfig.value.coopHealthModifier);
                    }

                    damage = Formula.CalculatePercentageDamage(health, e.target.value.isPlayerControlled ? e.projectileStats.percentageDamageToPlayer : e.projectileStats.percentageDamageToEnemy);
                }
                else
                {
                    var elementalResistance = Utils.GetElementalResistance(e.target.value.stats, e.projectileStats.elementalType);
                    // Only player targets use defence; monsters defend with 0.
                    var defence = e.target.value.isPlayerControlled ? e.target.value.stats.defence.Value : 0;
                    damage = Formula.CalculateDamage(e.projectileStats.damage, e.projectileStats.damageBuff, elementalResistance, defence, e.target.value.stats.shielding.Value);
                }

                // Uses the projectile's flag, not the branch that ran, so a percentage projectile
                // on a CannotGetHitByTurret target deals formula damage without marking the
                // element.
                if (damage > 0 && !e.projectileStats.usePercentageDamage )
                {
                    e.target.value.ReplaceElementalHit(e.projectileStats.elementalType);
                }

                // Created even when damage is 0.
                combatContext.CreateDamage(e.target.value, damage, damageType);
            }

            // Runs even when the target cannot take damage, so such hits still give mana.
            if (e.hasSource && e.source.value.isPlayerControlled)
            {
                // The passive regen is truncated to int and added to the flat per-swing amount.
                int characterManaRegen = (int)e.source.value.passiveStats.manaRegen.Value;
                
                //Create entity for mana increase
                combatContext.CreateManaRegenEntity(e.source.value, manaRegenPerSwing + characterManaRegen);
              

                //Create smash clap
                if (Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash))
                {
                    // Random.value lies in [0, 1], so a chance of 0.25 triggers on about a quarter
                    // of hits.
                    if (UnityEngine.Random.value < configContext.gameConfig.value.royalArtsSettings.royalSmashHitChance)
                    {
                        Contexts.sharedInstance.combat.StartSpellCommand(e.source.value, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, e.target.value.position.value);
                    }
                }
            }
            // With the projectile hitting the target, the projectile must be destroyed.
            e.isDestroyed = true;

            UpdateSoundToPlay(damageType);

            if (e.hasSource)
            {
                var src = e.source.value;
                if (src.isPlayerControlled)
                    VibrationController.Instance.LightRumble(src.playerId.value);
            }
        }

        PlayHitSFX();
    }

    #region SFX

    private void ResetHitSFXRequirements()
    {
        playNormalHit = playStrongHit = playWeakHit = playShieldedHit = false;
    }

    private void UpdateSoundToPlay(DamageType damageType)
    {
        switch (damageType)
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
            case DamageType.Shielded:
                playShieldedHit = true;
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
