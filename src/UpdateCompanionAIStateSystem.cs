/*
 * Runs companion AI bookkeeping every frame unless the game is in two-player mode or paused. Hits
 * with a source and target reset a timer when the source is player-controlled and not AI; once the
 * timer reaches the configured delay, player id 1 leaves combat mode. Each CompanionAIState entity
 * then refreshes its attack budget and delay, and while an AI player is in combat it charges and
 * casts a random equipped spell and drops invalid targets.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;
using UnityEngine;

public class UpdateCompanionAIStateSystem : IExecuteSystem, ITearDownSystem {

    GameConfigData gameConfigData;
    FrameworkContext frameworkContext;
    CombatContext combatContext;
    GameContext gameContext;
    GameStateContext stateContext;

    IGroup<GameEntity> group;
    /// <summary>
    /// Accumulates hits between Execute calls, so it is cleared on every path, including the early
    /// return, or old hits would reset the timer later.
    /// </summary>
    ICollector<CombatEntity> combatActions;
    float timeSinceLastPlayerCombatAction;
    List<SpellAttained> spells = new List<SpellAttained>();

    public UpdateCompanionAIStateSystem(Contexts contexts) {
        // Config data is captured once; its fields are reread every frame from that same object.
        gameConfigData = contexts.config.gameConfig.value;
        frameworkContext = contexts.framework;
        gameContext = contexts.game;
        combatContext = contexts.combat;
        stateContext = contexts.gameState;

        group = contexts.game.GetGroup(GameMatcher.CompanionAIState);
        combatActions = combatContext.CreateCollector(CombatMatcher
            .AllOf(CombatMatcher.Source, CombatMatcher.Target)
            .AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit));
    }

    public void Execute() {

        var isPaused = stateContext.pause.flags != PauseFlags.None;
        if (stateContext.gameMode.value == GameMode.TwoPlayer || isPaused) {
            combatActions.ClearCollectedEntities();
            return;
        }

        float deltaTime = frameworkContext.timeService.value.deltaTime;

        // Update config reference.
        int companionAttacksMin = gameConfigData.companionAttacksMin;
        int companionAttacksMax = gameConfigData.companionAttacksMax;
        float companionAttackDelayMin = gameConfigData.companionAttackDelayMin;
        float companionAttackDelayMax = gameConfigData.companionAttackDelayMax;
        float exitCombatDelay = gameConfigData.companionSettings.exitCombatDelay;

        // Check updates.
        timeSinceLastPlayerCombatAction += deltaTime;
        foreach (var entity in combatActions.collectedEntities) {
            var source = entity.source.value;
            var isPlayer = source != null && source.isPlayerControlled && !source.isAIPlayer;
            if (isPlayer) {
                timeSinceLastPlayerCombatAction = 0;
            }
        }
        combatActions.ClearCollectedEntities();

        // Exit combat mode after a while.
        if (timeSinceLastPlayerCombatAction >= exitCombatDelay) {
            // Runs on every frame while the timer stays past the delay, not just once.
            var player = gameContext.GetEntityWithPlayerId(1);
            player.isInCombatMode = false;
        }

        foreach (var entity in group) {
            var ai = entity.companionAIState;

            // Outside combat, state is held at one pending attack, no delay and no spell charge.
            if (!entity.isInCombatMode) {
                ai.spellChargeTimeElapsed = 0f;
                ai.attacksLeft = 1;
                ai.attackDelayTimeRemaining = 0f;
            }

            // Reduce delay.
            if (ai.attackDelayTimeRemaining > 0) {
                ai.attackDelayTimeRemaining = Mathf.Max(ai.attackDelayTimeRemaining - deltaTime, 0f);
            }

            // Check if should reset.
            if (ai.attacksLeft == 0 && ai.attackDelayTimeRemaining <= 0f) {
                // Random.Range with ints excludes the max, hence the +1: min 2 and max 4 yield 2,
                // 3 or 4. The float overload includes both ends.
                ai.attacksLeft = Random.Range(companionAttacksMin, companionAttacksMax + 1);
                ai.attackDelayTimeRemaining = Random.Range(companionAttackDelayMin, companionAttackDelayMax);
            }

            // Spam.
            if (entity.isAIPlayer && entity.isInCombatMode) {
                // Spells.
                ai.spellChargeTimeElapsed += deltaTime;
                spells.Clear();
                SpellAttained[] equippedSpells = ScriptingUtils.GetEquippedSpellsOnCharacter(entity.playerCharacter.value);
                foreach (SpellAttained item in equippedSpells) {
                    if (item != null)
                        spells.Add(item);
                }

                SpellAttained selectedSpell = null;
                // The stored index can exceed a shrunken spell list; in that case no spell is
                // selected.
                if (ai.selectedSpellIndex < spells.Count)
                    selectedSpell = spells[ai.selectedSpellIndex];
                
                if (selectedSpell != null) {
                    // Once charge reaches castChargeTime, a spell command is created, charge
                    // resets and the next index is drawn.
                    if (ai.spellChargeTimeElapsed >= selectedSpell.data.castChargeTime) {
                        combatContext.CreateSpellCommand(entity, selectedSpell.data, selectedSpell.level);
                        ai.spellChargeTimeElapsed = 0f;
                        ai.selectedSpellIndex = Random.Range(0, spells.Count);
                    }
                }
                else {
                    // With zero spells, Random.Range(0, 0) returns 0, so this branch repeats each
                    // frame until a spell is equipped.
                    ai.spellChargeTimeElapsed = 0f;
                    ai.selectedSpellIndex = Random.Range(0, spells.Count);
                }

            }
            
            // Check if current target is invalid or dead.
            var companionSensor = combatContext.GetEntityWithSensor(entity);
            if (companionSensor != null) {
                var invalidTarget = ai.target != null && (ai.target.isKilled || ai.target.isDespawned || !companionSensor.sensor.targets.Contains(ai.target));
                if (invalidTarget) {
                    ai.target = null;
                }
            }
        }
    }

    public void TearDown() {
        // Discards pending hits so none carry past teardown.
        combatActions.ClearCollectedEntities();
    }

}
