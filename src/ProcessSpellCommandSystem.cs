/*
 * Turns queued spell commands into started spells each frame. A command is dropped if its caster
 * is killed, and it waits while it has an unfinished timer. For player-controlled casters it is
 * also gated on mana: too little mana flashes the caster, plays a sound, shows pooled no-mana text
 * and drops the command. Otherwise the spell is started through the combat context and the command
 * is marked for cleanup.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using Gardaro.Localization;
using UnityEngine;

public class ProcessSpellCommandSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private IGroup<CombatEntity> entities;

    public ProcessSpellCommandSystem(Contexts contexts)
    {
        combatContext = contexts.combat;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(
            CombatMatcher.Source,
            CombatMatcher.SpellData,
            CombatMatcher.Position,
            CombatMatcher.SpellLevel,
            CombatMatcher.SpellCommand));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var source = e.source.value;
            var spellData = e.spellData.data;

            if (source.isKilled)
            {
                e.markedForCleanup = true;
                continue;
            }

            // Left in the group untouched, so the same command is checked again next frame;
            // commands with no timer start at once.
            if (e.hasTimer && e.isTimerComplete == false)
                continue;

            if (source.isPlayerControlled)
            {
                // The cost is lowered by the caster's passive spell-cost reduction before it is
                // compared with current mana.
                var manaCost = Formula.CalculateManaCost(spellData.manaCost, source.passiveStats.spellCostReduction.Value);
                if (source.mana.value < manaCost)
                {
                    source.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.noManaFlash.color, 0.15f);
                    Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.noMana);

                    var gameObjectPoolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
                    var instance = gameObjectPoolService.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);

                    if (instance != null)
                    {
                        instance.transform.position = e.position.value;
                        instance.textMesh.Translate("Script/NO_MANA");
                        instance.Play(Contexts.sharedInstance.config.gameConfig.value.noManaTextAnimation, OnAnimationComplete);
                    }

                    e.markedForCleanup = true;
                    continue;
                }
                else
                {
                    // AI players must still pass the mana check but are never charged.
                    if(!source.isAIPlayer)
                        source.ReplaceMana(source.mana.value - manaCost);
                }
            }

            if (e.hasSource && source.isPlayerControlled && source.hasPlayerId && spellData.isPlayerSpell)
                VibrationController.Instance.MediumRumble(source.playerId.value);

            combatContext.StartSpellCommand(source, spellData, e.spellLevel.value, e.spellCasterStats);
            e.markedForCleanup = true;
        }
    }

    /// <summary>
    /// Called when the no-mana text animation finishes, to destroy that text instance.
    /// </summary>
    private void OnAnimationComplete(CombatTextBehaviour instance)
    {
        instance.Destroy();
    }
}
