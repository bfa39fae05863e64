/*
 * Applies spell effects for three kinds of combat entity: a direct spell hit, a target entering a
 * spell area, and a target leaving one. Instant effects are created fresh each time. Over-time
 * effects are matched against an existing active effect with the same target and spell, and that
 * effect is refreshed instead of duplicated. SpellFlag effects are also counted in a per-target
 * status stack, so overlapping areas keep a flag until the last area is left. Handled entities are
 * marked for cleanup, except an exit whose stack reduction failed, which stays in the group and is
 * retried next frame.
 */
using CatQuest.Data;
using Entitas;


public class ProcessSpellSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private readonly IGroup<CombatEntity> entities;
    private readonly IGroup<CombatEntity> activeSpellEntities;

    public ProcessSpellSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        entities = combatContext.GetGroup(CombatMatcher.AnyOf(CombatMatcher.SpellHit, CombatMatcher.SpellAreaCommand));
        activeSpellEntities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.SpellOverTimeEffect));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            bool canDestroy = true;

            var source = e.source.value;
            var data = e.spellData.data;
            var target = e.target.value;
            var level = e.spellLevel.value;
            var stats = e.spellCasterStats;
            var pos = e.spellPosition.value;

            if (e.isSpellHit)
            {
                foreach (var obj in data.instantEffects)
                    combatContext.CreateSingleSpellEffect(target, source, obj, data, level, stats, pos);

                // A direct hit applies no over-time effects at all when the target is immune; the
                // area branch below still lets AreaEffect and SpellFlag through.
                if (!ImmuneToElement(data, target))
                {
                    foreach (var obj in data.overtimeEffects)
                    {
                        ProcessOverTimeEffect(e, obj);

                        if (obj.effect.effectType == SpellEffectType.SpellFlag)
                            AddToSpellStack(e, obj, false);
                    }
                }
            }

            // Process SpellArea Command
            else if (e.spellAreaCommand.enter)
            {
                foreach (var obj in data.instantEffects)
                    combatContext.CreateSingleSpellEffect(target, source, obj, data, level, stats, pos);

                // Only process over time effects if the entity is not immune to the elemental type.
                bool isImmune = ImmuneToElement(data, target);
                foreach (var obj in data.overtimeEffects)
                {
                    // Immune entities can't receive over time effects except for AreaEffect and SpellFlags.
                    if (isImmune && obj.effect.effectType != SpellEffectType.AreaEffect && obj.effect.effectType != SpellEffectType.SpellFlag)
                        continue;

                    var entity = ProcessOverTimeEffect(e, obj);
                    entity.isSpellAreaEffect = true;

                    if (obj.effect.effectType == SpellEffectType.SpellFlag)
                        AddToSpellStack(e, obj, true);
                }
            }

            // Process SpellArea Exit
            else
            {
                foreach (var obj in data.overtimeEffects)
                {
                    if (obj.effect.effectType == SpellEffectType.SpellFlag)
                    {
                        // false means there is no live stack or no entry for this flag; the exit
                        // is kept and processed again next frame.
                        if (ReduceFromSpellStack(e, obj) == false)
                        {
                            canDestroy = false;
                            continue;
                        }
                    }
                }
            }

            if (canDestroy)
            {
                e.markedForCleanup = true;
            }
        }
    }

    /// <summary>
    /// Linear search of active over-time effects for one with the same target, the same effect
    /// definition and the same spell data; returns null if none is found.
    /// </summary>
    private CombatEntity FindActiveSpellMatch(GameEntity target, OverTimeEffect effect, SpellData data)
    {
        foreach (var e in activeSpellEntities)
        {
            if (e.target.value == target && e.spellOverTimeEffect.value.effect == effect.effect && e.spellData.data == data)
                return e;
        }

        return null;
    }

    /// <summary>
    /// Creates the over-time effect on the target, or refreshes an existing one: the timer goes
    /// back to the full duration, ticks go back to the full count, and the level is raised but
    /// never lowered. For example, an active level 3 effect hit by a level 2 cast stays at level 3.
    /// Returns the created or refreshed entity.
    /// </summary>
    private CombatEntity ProcessOverTimeEffect(CombatEntity e, OverTimeEffect overtimeEffect)
    {
        var source = e.source.value;
        var data = e.spellData.data;
        var target = e.target.value;
        var spellLevel = e.spellLevel.value;
        var duration = overtimeEffect.duration;
        var ticks = overtimeEffect.tick;
        var stats = e.spellCasterStats;
        var pos = e.spellPosition.value;

        var match = FindActiveSpellMatch(target, overtimeEffect, data);
        if (match == null)
        {
            match = combatContext.CreateOverTimeSpellEffect(target, source, overtimeEffect, data, spellLevel, stats, pos);
        }
        else
        {
            match.timer.remainingTime = duration;

            if (match.hasSpellTicks)
                match.spellTicks.remainingTicks = ticks;

            if (match.spellLevel.value < spellLevel)
                match.ReplaceSpellLevel(spellLevel);
        }

        return match;
    }

    /// <summary>
    /// Records a SpellFlag effect in the target's status stack, creating the stack entity on first
    /// use.
    /// </summary>
    private void AddToSpellStack(CombatEntity e, OverTimeEffect overTimeEffect, bool spellArea)
    {
        var target = e.target.value;

        var entity = combatContext.GetEntityWithSpellStatusStack(target);
        if (entity == null)
        {
            entity = combatContext.CreateSpellStatusStack(target);
        }
        else
        {
            foreach(var stackEntry in entity.spellStatusStack.entries)
            {
                if (stackEntry.overTimeEffect == overTimeEffect)
                {
                    // Areas count overlaps so that each area exit can be matched; a direct hit on
                    // an existing entry changes nothing.
                    if (spellArea)
                        stackEntry.count++;

                    return;
                }
            }

            // Revives a stack that an earlier exit had marked for cleanup and restores this
            // spell's over-time effects: those flagged for removal are unflagged, and missing ones
            // are created again.
            entity.markedForCleanup = false;

            var data = e.spellData.data;
            foreach (var obj in data.overtimeEffects)
            {
                var match = FindActiveSpellMatch(target, obj, data);
                if(match != null)
                {
                    match.isSpellRemoveEffect = false;
                }
                else
                {
                    combatContext.CreateOverTimeSpellEffect(target, e.source.value, obj, data, e.spellLevel.value, e.spellCasterStats, e.spellPosition.value);
                }
            }
        }

        var entry = new SpellStatusStackEntry()
        {
            overTimeEffect = overTimeEffect,
            count = 1
        };

        entity.spellStatusStack.entries.Add(entry);
        // Refreshes the target's status reference from the stack's entries after each added entry.
        target.ReplaceSpellStatusRef(entity.spellStatusStack.entries);

        ScriptingUtils.ApplySpellEffectTint(target, overTimeEffect, 0.5f);
    }

    /// <summary>
    /// Lowers the count of a SpellFlag entry when a target leaves an area. Example: two overlapping
    /// areas give a count of 2. Leaving one area drops it to 1 and changes nothing else. Leaving
    /// the second reaches 0, removes the entry and its tint, and flags all of this spell's active
    /// over-time effects on the target for removal. Returns false only when there is no usable
    /// stack or entry.
    /// </summary>
    private bool ReduceFromSpellStack(CombatEntity e, OverTimeEffect overTimeEffect)
    {
        var target = e.target.value;
        var data = e.spellData.data;

        var entity = combatContext.GetEntityWithSpellStatusStack(target);
        if (entity == null || entity.markedForCleanup)
            return false;


        SpellStatusStackEntry entry = null;
        foreach (var obj in entity.spellStatusStack.entries)
        {
            if(obj.overTimeEffect == overTimeEffect)
            {
                entry = obj;
                break;
            }
        }

        if (entry == null)
            return false;

        entry.count--;

        if (entry.count == 0)
        {
            entity.spellStatusStack.entries.Remove(entry);
            ScriptingUtils.RemoveSpellEffectTint(target, overTimeEffect, 0.5f);

            if (target.hasSpellStatusRef)
            {
                target.ReplaceSpellStatusRef(entity.spellStatusStack.entries);
            }
            else
            {
                // A target without a status reference no longer needs the stack, so the stack is
                // marked for cleanup even if entries remain.
                entity.markedForCleanup = true;
            }

            if (entity.spellStatusStack.entries.Count == 0)
                entity.markedForCleanup = true;

            foreach (var obj in data.overtimeEffects)
            {
                var match = FindActiveSpellMatch(target, obj, data);
                if (match != null)
                    match.isSpellRemoveEffect = true;
            }
        }

        return true;
    }

    /// <summary>
    /// Targets without stats count as immune; otherwise immunity means the resistance for the
    /// spell's element is exactly 100.
    /// </summary>
    private bool ImmuneToElement(SpellData data, GameEntity target)
    {
        if (!target.hasStats)
            return true;

        var elementalResistance = Utils.GetElementalResistance(target.stats, data.elementalType);

        return elementalResistance == 100;
    }
}
