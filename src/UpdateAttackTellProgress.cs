/*
 * Each frame, moves every combat entity's attack tell along with its source unit and feeds it the
 * source's attack animation progress. It destroys both the tell and the combat entity once the
 * source is killed or despawned, loses its animation time, or reaches progress 1.
 */
using Entitas;

public sealed class UpdateAttackTellProgress : IExecuteSystem {
    private readonly IGroup<CombatEntity> entities;

    public UpdateAttackTellProgress(Contexts contexts) {
        entities = contexts.combat.GetGroup(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.AttackTell));
    }

    public void Execute() {
        foreach (CombatEntity e in entities) {
            AttackTell attackTell = e.attackTell.value;
            GameEntity source = e.source.value;
            if (source.isKilled || source.isDespawned) {
                attackTell.Destroy();
                e.isDestroyed = true;
                continue;
            }

            if (source.hasAttackAnimationTime) {
                float progress = source.attackAnimationTime.value;
                // Progress outside 0..1 leaves the tell where it is. A progress of exactly 1.0
                // both updates the tell here and ends it below.
                if (progress >= 0 && progress <= 1.0f) {
                    attackTell.transform.position = source.view.transform.position;
                    attackTell.UpdateProgress(progress);
                }

                if (progress >= 1.0f) {
                    source.RemoveAttackAnimationTime();
                    attackTell.Destroy();
                    e.isDestroyed = true;
                }
            } else {
                attackTell.Destroy();
                e.isDestroyed = true;
            }
        }
    }
}
