/*
 * Fills in attack tell visuals for combat entities. A combat entity is given an AttackTell
 * component with a null value, and this system replaces that value with a pooled AttackTell sized
 * from the source unit's data. UpdateAttackTellProgress then moves the tell and removes it.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public sealed class CreateAttackTellSystem : ReactiveSystem<CombatEntity>, IInitializeSystem {
    private IGameObjectPoolService poolService;

    public CreateAttackTellSystem(Contexts contexts) : base(contexts.combat) {
    }

    public void Initialize() {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<CombatEntity> entities) {
        foreach (CombatEntity e in entities) {
            AttackTell attackTell = poolService.GetInstance<AttackTell>(Contexts.sharedInstance.config.gameConfig.value.prefabs.attackTell);
            if (attackTell != null) {
                GameEntity source = e.source.value;
                if (source.unit.data.isRanged) {
                    attackTell.transform.localScale = Vector3.one * source.unit.data.size.x;
                } else {
                    // Melee tells use the attack range as a diameter, so a range of 1.5 gives
                    // scale 3. Ranged tells use the unit's width instead.
                    attackTell.transform.localScale = Vector3.one * source.unit.data.attackRange * 2.0f;
                }

                e.ReplaceAttackTell(attackTell);
            }
        }
    }

    protected override bool Filter(CombatEntity entity) {
        // Only empty placeholders pass, so a tell that is already filled is never replaced again.
        return entity.hasAttackTell && entity.attackTell.value == null;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) {
        return context.CreateCollector(CombatMatcher.AttackTell);
    }
}
