/*
 * Whenever the royal arts flags are added or replaced, collisions between the player mover layer
 * and the overworld boundary layer are ignored while WaterWalk is set. They are restored once it
 * is not.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using CQ2;

public class WaterWalkSystem : ReactiveSystem<GameStateEntity>
{
    private GameStateContext gameState;

    public WaterWalkSystem(Contexts contexts) : base(contexts.gameState) 
    {
        gameState = contexts.gameState;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        bool waterWalk = Utils.HasRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.WaterWalk);
        Physics2D.IgnoreLayerCollision(Constants.Layer.PlayerMover, Constants.Layer.OverworldBoundary, waterWalk);
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return true;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.RoyalArtsFlags);
    }
}
