/*
 * Resolves melee swings: each attack entity searches a circle of the attacker's range around its
 * position for hitboxes of the opposing side. It creates an attack hit entity for each live target
 * that does not dodge. Hits on swing number 3 can crit, and Royal Smash spells start from crits or
 * from a random roll. Player attacks that overlap anything also create a mana regen request, and
 * every attack entity is marked for cleanup after one pass.
 */
using Entitas;
using UnityEngine;
using Entitas.Unity;

public sealed class ProcessAttackSystem : IExecuteSystem 
{
    private readonly ConfigContext configContext;
    private readonly CombatContext combatContext;

    private readonly IGroup<CombatEntity> entities;

    /// <summary>
    /// Read once at construction, so later changes to this config value are not picked up.
    /// </summary>
    private int manaRegenPerSwing;

    /// <summary>
    /// The overlap query fills at most these 16 slots, so no more than 16 hitboxes are handled per
    /// attack.
    /// </summary>
    private Collider2D[] results = new Collider2D[16];

    public ProcessAttackSystem(Contexts contexts) 
    {
        configContext = contexts.config;
        combatContext = contexts.combat;

        manaRegenPerSwing = configContext.gameConfig.value.manaRegenPerSwing;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(
            CombatMatcher.Source, CombatMatcher.Position, CombatMatcher.Attack,
            CombatMatcher.WeaponSwingNumber));
    }

    public void Execute() 
    {
        foreach (var e in entities) 
        {
            var source = e.source.value;
            // Player attacks look for monster hitboxes and all other attacks look for player
            // hitboxes.
            int layerMasj = source.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;

            var count = Physics2D.OverlapCircleNonAlloc(e.position.value, source.attackRange.value, results, layerMasj);

            bool useRoyalSmash = false;
            bool isRoyalSmashing = false;
            Vector3 smashPos = Vector3.zero;

            for (int i = 0; i < count; i++) 
            {
                var target = results[i].gameObject.GetEntityLink().entity as GameEntity;

                // AI player targets dodge with probability companionAttackAvoidance and get no hit
                // entity.
                bool targetAvoidAttack = target.isAIPlayer && Random.value < Contexts.sharedInstance.config.gameConfig.value.companionAttackAvoidance;

                if(targetAvoidAttack)
                {
                    continue;
                }

                if (!target.isKilled) 
                {
                    var dmgEntity = combatContext.CreateEntity();
                    
                    dmgEntity.isAttackHit = true;
                    dmgEntity.AddPosition(results[i].transform.position);
                    dmgEntity.AddSource(source);
                    dmgEntity.AddTarget(target);

                    var damageType = Utils.GetDamageType(source.stats.elementalType, target);
                    dmgEntity.AddDamageType(damageType);

                    if (e.weaponSwingNumber.value == 3) 
                    {
                        // Crit chance is the base config chance plus the attacker's passive crit
                        // percent: 0.1 plus 15 percent gives 0.25.
                        float prob = e.source.value.passiveStats.critChance.Value / 100f;

                        if (Random.value < configContext.gameConfig.value.criticalHitChance + prob) 
                        {
                            dmgEntity.isCriticalHit = true;

                            if(Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash))
                            {
                                Contexts.sharedInstance.combat.StartSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, results[i].gameObject.transform.position);
                                useRoyalSmash = true;
                            }
                        }
                    }

                    // Without a crit smash, a player attack rolls royalSmashHitChance per target
                    // until one succeeds and keeps only that position, so at most one random smash
                    // is cast after the loop.
                    if(Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash) && !useRoyalSmash && !isRoyalSmashing)
                    {
                        if(source.isPlayerControlled)
                        {
                            if(Random.value < configContext.gameConfig.value.royalArtsSettings.royalSmashHitChance)
                            {
                                isRoyalSmashing = true;
                                smashPos = results[i].gameObject.transform.position;
                            }
                        }
                    }
                }
            }

            // Mana is granted when the overlap found anything, even if every target dodged or was
            // already killed.
            if (source.isPlayerControlled && count > 0)
            {
                int manaRegenPassive = e.source.value.passiveStats.manaRegen.Value;

                combatContext.CreateManaRegenEntity(source, manaRegenPerSwing + manaRegenPassive);

                if (isRoyalSmashing) 
                {
                    Contexts.sharedInstance.combat.StartSpellCommand(source, Contexts.sharedInstance.config.gameConfig.value.royalArtsSettings.royalSmash, 1, smashPos);
                }
            }

            e.markedForCleanup = true;
        }
    }
}
