/*
 * Sets combat mode for player-controlled units each frame. A hit collected since the last frame
 * whose source or target is player-controlled puts every player-controlled unit into combat mode.
 * After that, any player whose sensed-by list is empty leaves combat mode. The collector is
 * cleared at the end of each Execute and at teardown, so each hit is counted once.
 */
using Entitas;
using UnityEngine;

public class UpdateCombatModeSystem : IExecuteSystem, ITearDownSystem
{
    readonly GameContext gameContext;
    readonly CombatContext combatContext;
    readonly IGroup<GameEntity> players;
    readonly ICollector<CombatEntity> combatActions;

    public UpdateCombatModeSystem(Contexts contexts)
    {
        this.gameContext = contexts.game;
        this.combatContext = contexts.combat;
        this.players = gameContext.GetGroup(GameMatcher.PlayerControlled);
        this.combatActions = combatContext.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target)
                                                                        .AnyOf(CombatMatcher.AttackHit,
                                                                               CombatMatcher.SpellHit,
                                                                               CombatMatcher.ProjectileHit));
    }

    public void Execute()
    {
        // any combat action involving a player flags all players to combat mode
        foreach (var e in combatActions.collectedEntities)
        {
            if (e.source.value != null && e.source.value.isPlayerControlled ||
                (e.hasTarget && e.target.value.isPlayerControlled))
            {
                foreach (var player in players)
                {
                    player.isInCombatMode = true;
                }
            }
        }

        // a player leaves combat mode when nothing senses it
        foreach (var gameEntity in players)
        {
            // This defaults to sensed, so a player without a sensed-by entity keeps its current
            // mode.
            var sensedInfo = true;

            var combatEntity = combatContext.GetEntityWithSensedBy(gameEntity);
            if (combatEntity != null)
            {
                var combatants = combatEntity.sensedBy.sources.Count;
                if (combatants == 0)
                {
                    sensedInfo = false;
                }
            }

            // This step can only clear the flag: a player put into combat mode by a hit this frame
            // but sensed by nobody ends the frame out of combat mode.
            gameEntity.isInCombatMode = gameEntity.isInCombatMode && sensedInfo;
        }

        combatActions.ClearCollectedEntities();
    }

    void ITearDownSystem.TearDown()
    {
        combatActions.ClearCollectedEntities();
    }
}
