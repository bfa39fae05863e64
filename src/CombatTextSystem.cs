/*
 * Spawns a floating damage number at every combat entity that gains both Position and Damage,
 * choosing the text and animation from who was hit and from the damage type. Player-controlled
 * targets show the damage negated and use only the shielded or damage-taken animations. Other
 * targets get one animation per listed damage type. Each pooled text object is destroyed through
 * OnAnimationComplete when its animation ends, and Initialize must run first to fetch the pool
 * service.
 */
using Entitas;
using Gardaro.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public sealed class CombatTextSystem : ReactiveSystem<CombatEntity>, IInitializeSystem {
    private IGameObjectPoolService poolService;

    public CombatTextSystem(Contexts contexts) : base(contexts.combat) {
    }

    public void Initialize() {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<CombatEntity> entities) {
        foreach (CombatEntity e in entities) {
            CombatTextBehaviour combatText = poolService.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);
            // The pool may return null, and that entity then gets no text.
            if (combatText != null) {
                combatText.transform.position = e.position.value;
                if (e.target.value.isPlayerControlled) {
                    // Damage is shown negated for the player, so 12 damage reads "-12" and 0
                    // damage reads "0".
                    int negatedDamage = -e.damage.value;
                    combatText.textMesh.text = negatedDamage.ToString();
                    if (e.damageType.value == DamageType.Shielded) {
                        combatText.Play(Contexts.sharedInstance.config.gameConfig.value.shieldedDamageTextAnimation, OnAnimationComplete);
                    } else {
                        combatText.Play(Contexts.sharedInstance.config.gameConfig.value.damageTakenTextAnimation, OnAnimationComplete);
                    }
                } else {
                    combatText.textMesh.text = e.damage.value.ToString();

                    switch (e.damageType.value) {
                        case DamageType.Neutral:
                            combatText.Play(Contexts.sharedInstance.config.gameConfig.value.damageTextAnimation, OnAnimationComplete);
                            break;
                        case DamageType.Strong:
                            combatText.Play(Contexts.sharedInstance.config.gameConfig.value.strongDamageTextAnimation, OnAnimationComplete);
                            break;
                        case DamageType.Weak:
                            // A weak hit that deals 0 passes the "Script/RESIST" key to Translate
                            // on the text mesh, after the number was already set.
                            if(e.damage.value == 0) {
                                combatText.textMesh.Translate("Script/RESIST");
                            }
                            combatText.Play(Contexts.sharedInstance.config.gameConfig.value.weakDamageTextAnimation, OnAnimationComplete);
                            break;
                        case DamageType.Shielded:
                            combatText.Play(Contexts.sharedInstance.config.gameConfig.value.shieldedDamageTextAnimation, OnAnimationComplete);
                            break;
                    }
                }
            }
        }
    }

    protected override bool Filter(CombatEntity entity) {
        return true;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) {
        // Collects entities as they enter the group with both Position and Damage, and Filter
        // accepts every one of them.
        return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Position, CombatMatcher.Damage));
    }

    private void OnAnimationComplete(CombatTextBehaviour instance) {
        instance.Destroy();
    }
}
