/*
 * Revives a downed player in a two-player game. With both players killed, revive progress and the
 * reviving tint are cleared; with exactly one, the downed player gains revive count at fixed
 * intervals once its death animation has ended. Progress needs the players out of combat and
 * unsensed, or within the close-friend distance. A shared gameState flag records whether the
 * close-friend effect was active last frame, so the tint only changes when that switches. Reaching
 * the required count restores the player with partial health and damage immunity.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using System.Collections.Generic;
using CatQuest;

public class PlayerReviveSystem : IExecuteSystem
{
    private readonly FrameworkContext frameworkContext;
    private readonly ConfigContext configContext;
    private readonly GameContext gameContext;

    /// <summary>
    /// Time accumulated toward the next revive interval; it persists across frames and is zeroed
    /// whenever revive is blocked.
    /// </summary>
    private float elapsedTime;

    private readonly IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();

    public PlayerReviveSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
        gameContext = contexts.game;

        group = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.Killed));
    }

    public void Execute()
    {
        group.GetEntities(entities);

        // With both players down nothing revives, and progress is discarded, so a later revive
        // starts again from a count of 0.
        if (entities.Count == 2)
        {
            foreach (var e in entities)
            {
                if (e.hasReviveCount)
                {
                    e.RemoveReviveCount();

                    e.unitViewController.value.model.tinter.RemoveTint(configContext.gameConfig.value.colors.revivingState.color, 0, Ease.Linear);
                }
            }

            Contexts.sharedInstance.gameState.isFriendlyReviveEffect = false;
        }
        else if (entities.Count == 1)
        {
            var e = group.GetSingleEntity();

            if (!Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.DieAnimEnded))
            {
                return;
            }

            if (!e.hasReviveCount)
            {
                e.AddReviveCount(0);
            }

            GameEntity player_1 = gameContext.GetEntityWithPlayerId(0);
            GameEntity player_2 = gameContext.GetEntityWithPlayerId(1);

            // One of the two players is the downed one, so this measures how close the survivor
            // stands to it.
            bool isFriendlyReviveEffect = Vector3.Distance(player_1.position.value, player_2.position.value) <= configContext.gameConfig.value.closeFriendReviveDistance;

            if(isFriendlyReviveEffect != Contexts.sharedInstance.gameState.isFriendlyReviveEffect)
            {
                if(isFriendlyReviveEffect)
                {
                     e.unitViewController.value.model.tinter.ApplyTint(configContext.gameConfig.value.colors.revivingState.color, 0, Ease.Linear);
                }
                else
                {
                     e.unitViewController.value.model.tinter.RemoveTint(configContext.gameConfig.value.colors.revivingState.color, 0, Ease.Linear);
                }
            }

            Contexts.sharedInstance.gameState.isFriendlyReviveEffect = isFriendlyReviveEffect;

            bool playersNotInCombat = !player_1.isInCombatMode && !player_2.isInCombatMode;

            // Threats are looked up for whichever player is still alive, and any sensing source
            // counts.
            CombatEntity threatEntity = player_1.isKilled ? Contexts.sharedInstance.combat.GetEntityWithSensedBy(player_2) : Contexts.sharedInstance.combat.GetEntityWithSensedBy(player_1);

            bool hasSensedSource = threatEntity != null && threatEntity.sensedBy.sources.Count > 0;

            // Combat or a sensing threat blocks revive unless the survivor is close; in that case
            // the timer is reset rather than paused.
            if (!playersNotInCombat || hasSensedSource)
            {
                if(!isFriendlyReviveEffect)
                {
                    elapsedTime = 0;
                    return;
                }
            }

            var deltaTime = frameworkContext.timeService.value.deltaTime;
            elapsedTime += deltaTime;

            if (elapsedTime >= configContext.gameConfig.value.reviveCountInterval)
            {
                // Subtracting the interval keeps the leftover time: an interval of 1 with 1.3
                // elapsed carries 0.3 forward.
                elapsedTime = elapsedTime - configContext.gameConfig.value.reviveCountInterval;

                int newReviveValue = 0;
                float healthPercentage = configContext.gameConfig.value.normalReviveHealthPercentage;

                // Out of combat takes priority over the close-friend rate and uses its own health
                // percentage; the close-friend rate keeps the normal percentage.
                if (playersNotInCombat)
                {
                    newReviveValue = configContext.gameConfig.value.outOfCombatReviveRate;

                    healthPercentage = configContext.gameConfig.value.outOfCombatReviveHealthPercentage;
                }
                else if(isFriendlyReviveEffect)
                {
                    newReviveValue = configContext.gameConfig.value.closeFriendReviveRate;
                }

                int reviveCount = e.reviveCount.value + newReviveValue;
                
                var reviveCountChanged = reviveCount != e.reviveCount.value;

                if (reviveCountChanged)
                {
                    e.ReplaceReviveCount(reviveCount);
                }

                if(isFriendlyReviveEffect)
                {   
                    Contexts.sharedInstance.audio.CreateSFX(configContext.gameConfig.value.friendlyReviveSFX);
                    gameContext.CreateVFX(configContext.gameConfig.value.reviveVFXData, e.position.value);
                }

                if (e.reviveCount.value >= configContext.gameConfig.value.reviveCountRequired)
                {
                    //put player into revive state
                    e.isKilled = false;

                    e.isRevived = true;

                    e.unitFlags.value = Utils.UnsetUnitFlag(e.unitFlags.value, UnitFlags.DieAnimStarted | UnitFlags.DieAnimEnded);

                    e.unitFlags.value = Utils.SetUnitFlag(e.unitFlags.value, UnitFlags.CannotTakeDamage);

                    gameContext.CreateTimedSetUnitFlagCommand(e, UnitFlags.CannotTakeDamage, configContext.gameConfig.value.reviveInvulDuration);

                    // Health is a floored fraction of max health, at least 1: 0.5 of 75 gives 37.
                    var health = Mathf.Max(1, Mathf.FloorToInt(healthPercentage * e.stats.health.Value));

                    e.ReplaceHealth(health);

                    e.RemoveReviveCount();

                    e.unitViewController.value.model.tinter.RemoveTint(configContext.gameConfig.value.colors.revivingState.color, 0, Ease.Linear);

                    Contexts.sharedInstance.gameState.isFriendlyReviveEffect = false;
                }
            }
        }
    }
}
