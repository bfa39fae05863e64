/*
 * Sets the PointEffector2D force from the first Pull effect of the spell. The force is the
 * negative of value plus (level - 1) times valuePerLevel, and a negative magnitude pulls toward
 * the center. For example, value 10, per-level 2 and level 3 give -14. Without a Pull effect the
 * force stays unchanged.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

[RequireComponent(typeof(PointEffector2D))]
public class SpellAreaEffector : MonoBehaviour
{
    public void Init(CombatEntity spellEntity)
    {
        int level = spellEntity.spellLevel.value;
        List<InstantEffect> instantEffects = spellEntity.spellData.data.instantEffects;
        PointEffector2D pointEffector = GetComponent<PointEffector2D>();

        foreach(var instantEffect in instantEffects)
        {
            if(instantEffect.effectType == SpellEffectType.Pull)
            {
                pointEffector.forceMagnitude = -(instantEffect.value + (level - 1) * instantEffect.valuePerLevel);
                break;
            }
        }
    }
}
