/*
 * Applies mana regen requests: each one adds its amount to its source's mana, clamped between 0
 * and the source's max mana stat. Each request is destroyed in the same frame, whether it was
 * applied or not.
 */
using Entitas;
using UnityEngine;

public class ManaRegenSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private IGroup<CombatEntity> entities;

    public ManaRegenSystem(Contexts contexts)
    {
        combatContext = contexts.combat;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.ManaRegen));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var sourceEntity = e.source.value;

            if (!sourceEntity.hasStats || !sourceEntity.hasMana)
            {
                e.isDestroyed = true;
                continue;
            }

            int maxMana = sourceEntity.stats.mana.Value;
            // Mana 90, regen 20 and max 100 give 100; a negative amount can lower mana but never
            // below 0.
            int newMana = Mathf.Clamp(sourceEntity.mana.value + e.manaRegen.value, 0, maxMana);

            sourceEntity.ReplaceMana(newMana);
            
            e.isDestroyed = true;
        }
    }
}
