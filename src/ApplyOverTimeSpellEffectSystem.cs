/*
 * Drives spell effects that last over time, one combat entity per active effect, using its timer
 * and optional tick count. On the entity's first pass, stat, flag and scale effects are attached
 * once as an instant effect and detached on the next pass. Damage, heal, knockback, life-steal and
 * spell-cast effects spawn a single spell effect each time a tick comes due. When ticks run out,
 * the timer expires without ticks, or the target dies or despawns, the entity is marked for
 * cleanup. Instant-type effects are re-attached with a remove flag, and single-target ones are
 * also taken off the target's status stack and tint.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;

using static ScriptingUtils;
using static ContextsExtensions;

public class ApplyOverTimeSpellEffectSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private IGroup<CombatEntity> entities;

    public ApplyOverTimeSpellEffectSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.SpellOverTimeEffect));
    }

    public void Execute()
    {
        foreach (var entity in entities) {
            // An entity flagged for removal by an earlier pass only goes through cleanup again and
            // gets no further tick processing.
            if (entity.isSpellRemoveEffect) {
                CleanupActiveEffect(entity);
                continue;
            }

            var source = entity.source.value;
            var target = entity.target.value;
            OverTimeEffect overTimeEffect = entity.spellOverTimeEffect.value;
            SpellEffectType effectType = overTimeEffect.effect.effectType;
            SpellCasterStatsComponent sourceStats = entity.spellCasterStats;

            if (!target.hasHealth || target.isKilled || target.isDespawned) {
                // Area effects are left alone here when their target is gone. Only single-target
                // effects are cleaned up with the death path.
                if (!entity.isSpellAreaEffect) CleanupActiveEffect(entity, true);
                continue;
            }

            float spellTickTiming = 0;
            if (entity.hasSpellTicks) {
                // spellTickTiming is the remaining timer value at which the next tick fires, e.g.
                // duration 3 with 3 ticks and 3 remaining fires at 2 seconds left, or at once (3
                // seconds left) with startWithTick.
                float timeBetweenTicks = overTimeEffect.duration / entity.spellTicks.value;
                if (overTimeEffect.startWithTick)
                    spellTickTiming = entity.spellTicks.remainingTicks * timeBetweenTicks;
                else
                    spellTickTiming = (entity.spellTicks.remainingTicks - 1) * timeBetweenTicks;
            }

            // The processed flag makes the instant effect attach on exactly one pass. The else
            // branch strips it on the following pass.
            if (!entity.isSpellEffectProcessed) {
                /*instant cast effects */
                if (effectType == SpellEffectType.Stat_Mod || effectType == SpellEffectType.SpellFlag ||
                    effectType == SpellEffectType.UnitScale || effectType == SpellEffectType.UnitFlag) {
                    entity.AddSpellInstantEffect(overTimeEffect.effect);
                }

                entity.isSpellEffectProcessed = true;
            }
            else {
                if (entity.hasSpellInstantEffect) entity.RemoveSpellInstantEffect();
            }

            bool cleanup = false;
            // Without ticks, spellTickTiming stays 0, so the effect fires once when the timer
            // reaches zero and is then cleaned up. With ticks, each due tick uses up one remaining
            // tick, and the last one triggers cleanup.
            if (entity.timer.remainingTime <= spellTickTiming) {
                if (entity.hasSpellTicks) {
                    entity.spellTicks.remainingTicks--;
                    if (entity.spellTicks.remainingTicks <= 0)
                        cleanup = true;
                }
                else
                    cleanup = true;

                // While half-paused or after game over, the due tick is still counted. However,
                // this `continue` skips both spawning the effect and this pass's cleanup.
                if (Contexts.sharedInstance.gameState.pause.flags == PauseFlags.Half || Contexts.sharedInstance.gameState.gameOver.value)
                    continue;

                if (effectType == SpellEffectType.Damage || effectType == SpellEffectType.Heal ||
                    effectType == SpellEffectType.Knockback || effectType == SpellEffectType.LifeSteal ||
                    effectType == SpellEffectType.SpellCast) {
                    combatContext.CreateSingleSpellEffect(target, source,
                                  overTimeEffect.effect, entity.spellData.data, entity.spellLevel.value, sourceStats, entity.spellPosition.value);
                }
            }

            if (cleanup) {
                CleanupActiveEffect(entity);
            }
        }
    }

    /// <summary>
    /// The death flag means the target vanished. If the target also has no health component, only
    /// the instant effect is dropped and nothing is queued for reversal.
    /// </summary>
    private void CleanupActiveEffect(CombatEntity e, bool death = false)
    {
        e.markedForCleanup = true;
        if (death && !e.target.value.hasHealth) {
            if (e.hasSpellInstantEffect) e.RemoveSpellInstantEffect();
            return;
        }

        var instant = e.spellOverTimeEffect.value.effect;
        var effectType = instant.effectType;

        e.isSpellRemoveEffect = true;
        if (effectType == SpellEffectType.Stat_Mod || effectType == SpellEffectType.SpellFlag ||
            effectType == SpellEffectType.UnitScale || effectType == SpellEffectType.UnitFlag) {

            // The original instant effect is attached again together with the remove flag. Stat,
            // flag and scale changes therefore get a removal pass as well as the apply pass.
            e.ReplaceSpellInstantEffect(instant);
            e.isSpellRemoveEffect = true;

            if (!e.isSpellAreaEffect) RemoveEffectFromStack(e);
        }
    }

    /// <summary>
    /// Finds the status-stack entity for the target and removes the first entry whose over-time
    /// effect is this exact object, compared by reference. It then pushes the updated list back
    /// onto the target and fades out the effect tint over 0.5. The stack entity is marked for
    /// cleanup once its list is empty.
    /// </summary>
    private void RemoveEffectFromStack(CombatEntity entity)
    {
        var target = entity.target.value;
        var overTimeEffect = entity.spellOverTimeEffect.value;

        CombatEntity spellStackEntity = combatContext.GetEntityWithSpellStatusStack(target);

        if (spellStackEntity == null) return;

        //Remove from status stack
        SpellStatusStackEntry entryToRemove = null;
        foreach (var entry in spellStackEntity.spellStatusStack.entries) {
            if (entry.overTimeEffect == overTimeEffect) {
                entryToRemove = entry;
                break;
            }
        }

        // If no entry matched, `entryToRemove` is still null and `List.Remove` leaves the list
        // unchanged.
        spellStackEntity.spellStatusStack.entries.Remove(entryToRemove);
        target.ReplaceSpellStatusRef(spellStackEntity.spellStatusStack.entries);
        RemoveSpellEffectTint(target, overTimeEffect, 0.5f);

        if (spellStackEntity.spellStatusStack.entries.Count == 0)
            spellStackEntity.markedForCleanup = true;
    }
}
