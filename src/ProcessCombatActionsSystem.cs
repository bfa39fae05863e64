/*
 * Puts a monster into combat mode when it is the target of an attack, spell or projectile hit that
 * has both a source and a target set.
 */
using System.Collections.Generic;
using Entitas;

public class ProcessCombatActionsSystem : ReactiveSystem<CombatEntity>
{
    public ProcessCombatActionsSystem(Contexts contexts) : base(contexts.combat)
    { }

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            // The source can be any unit, so a monster hit by another monster also enters combat
            // mode; targets that are not monsters are left as they are.
            if (e.target.value.isMonster)
            {
                e.target.value.isInCombatMode = true;
            }
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        return entity.hasSource && entity.hasTarget && (entity.isAttackHit || entity.isSpellHit || entity.isProjectileHit);
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target)
                        .AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit));
    }
}
