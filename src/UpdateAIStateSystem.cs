/*
 * Runs each frame for active monsters in combat mode, unless monster AI is paused. For each
 * monster it decays threat toward the two players, chooses a target from the units its sensor
 * entity holds, drops targets that are no longer valid, casts spells whose timers have run out,
 * and counts down the roll timer. When one player has more threat, the target becomes that player
 * if sensed and allowed, or null otherwise. On a tie the previous target stands, and a null target
 * is then filled with a random allowed sensed unit.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using UnityEngine;

public class UpdateAIStateSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly GameContext gameContext;
    GameStateContext gameStateContext;
    readonly IGroup<GameEntity> group;

    float elapsedTime;
    /// <summary>
    /// Threat points taken from each player per decay step, and the deltaTime amount between steps.
    /// </summary>
    int threatDecay = 1;
    float threatDecayInterval = 0.5f;

    List<GameEntity> targetablePlayers = new List<GameEntity>();

    public UpdateAIStateSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.Active, GameMatcher.InCombatMode));
    }

    public void Execute()
    {
        if (gameStateContext.HasPauseFlag(PauseFlags.MonsterAI))
            return;

        // Both players must exist, because their isKilled flags are read for every monster.
        var player1 = gameContext.GetEntityWithPlayerId(0);
        var player2 = gameContext.GetEntityWithPlayerId(1);

        var deltaTime = frameworkContext.timeService.value.deltaTime;

        // The decay timer is shared by all monsters and advances once a frame; each interval
        // that passes decays every monster's threat.
        var decayThreat = elapsedTime > threatDecayInterval;
        if (decayThreat)
        {
            // Example: with an interval of 0.5 and frames of 0.2, elapsed goes 0.2, 0.4, 0.6; the
            // next frame sees 0.6, decays, and continues from 0.1 + 0.2 = 0.3.
            elapsedTime -= threatDecayInterval;
        }

        elapsedTime += deltaTime;

        // check threat table
        foreach (var e in group)
        {
            var aiState = e.aIState;

            // Every monster in the group must have a sensor entity in the combat context.
            var sensor = Contexts.sharedInstance.combat.GetEntityWithSensor(e).sensor;

            if (decayThreat)
            {
                // Example: a threat of 1 with decay 1 becomes 0, and a threat of 0 stays at 0
                // rather than going negative.
                aiState.p1threat = Mathf.Max(aiState.p1threat - threatDecay, 0);
                aiState.p2threat = Mathf.Max(aiState.p2threat - threatDecay, 0);
            }

            // A killed player's threat is wiped every frame, so that player cannot win the
            // comparison below.
            aiState.p1threat = player1.isKilled ? 0 : aiState.p1threat;
            aiState.p2threat = player2.isKilled ? 0 : aiState.p2threat;

            if (aiState.p1threat > aiState.p2threat)
            {
                var isTargetable = sensor.targets.IndexOf(player1) >= 0;
                // Companions are untargetable only for units with the CannotTargetCompanion
                // constraint.
                var isNotTargetable = player1.isAIPlayer &&
                                      Utils.HasUnitConstraint(e.unit.data.unitConstraints,
                                          UnitConstraints.CannotTargetCompanion);
                aiState.target = isTargetable && !isNotTargetable ? player1 : null;
            }

            if (aiState.p2threat > aiState.p1threat)
            {
                var isTargetable = sensor.targets.IndexOf(player2) >= 0;
                var isNotTargetable = player2.isAIPlayer &&
                                      Utils.HasUnitConstraint(e.unit.data.unitConstraints,
                                          UnitConstraints.CannotTargetCompanion);
                aiState.target = isTargetable && !isNotTargetable ? player2 : null;
            }

            if (aiState.target == null && sensor.targets.Count > 0)
            {
                targetablePlayers.Clear();

                foreach (var t in sensor.targets)
                {
                    var isNotTargetable = t.isAIPlayer &&
                                          Utils.HasUnitConstraint(e.unit.data.unitConstraints,
                                              UnitConstraints.CannotTargetCompanion);
                    if(!isNotTargetable)
                        targetablePlayers.Add(t);
                }

                if (targetablePlayers.Count > 0)
                {
                    // The integer Random.Range excludes its maximum, so indices 0 to Count-1 can
                    // be picked.
                    aiState.target = targetablePlayers[Random.Range(0, targetablePlayers.Count)];
                }
            }

            if (aiState.target != null)
            {
                // This check runs after choosing, so even a target chosen this frame is dropped at
                // once if it is killed, despawned, no longer sensed or flagged as untargetable.
                if (aiState.target.isKilled || aiState.target.isDespawned || 
                    !sensor.targets.Contains(aiState.target) ||
                    Utils.HasUnitFlag(aiState.target.unitFlags.value, UnitFlags.CannotBeTargeted))
                {
                    aiState.target = null;
                }
            }

            // castTimers is indexed in step with castSpells and must be at least as long.
            for (int i = 0; i < e.unit.data.castSpells.Count; i++)
            {
                aiState.castTimers[i] = Mathf.Max(aiState.castTimers[i] - deltaTime, 0f);
                // Example: a spell with interval 3 fires and its timer resets to 3; at 0.5 per
                // frame it fires again on the sixth frame. A timer at 0 with no target waits and
                // fires on the first frame that has a target.
                if (aiState.castTimers[i] <= 0f && aiState.target != null)
                {
                    var data = e.unit.data.castSpells[i];
                    Contexts.sharedInstance.combat.CreateSpellCommand(e, data.spell, data.level);
                    aiState.castTimers[i] = data.interval;
                }
            }

            if (e.isInCombatMode)
            {
                // The roll timer stops at 0 and is set again only by MonsterEnterCombatSystem.
                aiState.rollTimer = Mathf.Max(aiState.rollTimer - deltaTime, 0f);
            }
        }
    }
}
