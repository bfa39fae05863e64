/*
 * Reacts to game entities that gain PlayerControlled and RollCommand together. For each one that
 * is not already rolling, it queues the roll-attack spell from config as a spell command, but only
 * while the RollAttack royal-arts flag is set in game state.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;

public class ProcessRollCommandSystem : ReactiveSystem<GameEntity>
{
    private ConfigContext configContext;
    private GameStateContext gameStateContext;
    private CombatContext combatContext;

    public ProcessRollCommandSystem(Contexts contexts) : base(contexts.game)
    {
        configContext = contexts.config;
        gameStateContext = contexts.gameState;
        combatContext = contexts.combat;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var p in entities)
        {
            if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.RollAttack))
            {
                combatContext.CreateSpellCommand(p, configContext.gameConfig.value.royalArtsSettings.rollAttack, 1, 0f);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Checked at execution, so an entity that started rolling between collection and execution
        // gets no roll attack.
        return entity.isPlayerControlled && entity.hasRollCommand && !entity.isRolling;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(
            GameMatcher.PlayerControlled,
            GameMatcher.RollCommand
            ));
    }
}
