/*
 * Adds threat to the AI state of a hit target when a player-controlled unit lands an attack, spell
 * or projectile hit. Player id 0 adds 2 to p1threat. Player id 1 adds 2 to p2threat, or 1 when
 * that player is AI-controlled. UpdateAIStateSystem decays these values and compares them to pick
 * targets.
 */
using System.Collections.Generic;
using Entitas;

public class UpdateAIThreatSystem : ReactiveSystem<CombatEntity>
{
    public UpdateAIThreatSystem(Contexts contexts) : base(contexts.combat)
    {}

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            var src = e.source.value;
            var target = e.target.value;

            // Targets without an AI state gain no threat.
            if(!target.hasAIState)
                continue;

            if (src.playerId.value == 0)
            {
                target.aIState.p1threat += 2;
            }

            if (src.playerId.value == 1)
            {
                // Example: a companion's hit adds 1 point, which one decay step removes, while a
                // player's hit adds 2 points, which take two steps.
                target.aIState.p2threat += src.isAIPlayer ? 1 : 2;
            }
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        return entity.hasSource && entity.hasTarget && 
               (entity.isAttackHit || entity.isSpellHit || entity.isProjectileHit) && 
               entity.source.value.isPlayerControlled; // threat only for player
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target)
                        .AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit));
    }
}
