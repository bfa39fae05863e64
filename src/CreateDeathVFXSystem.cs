/*
 * Spawns the configured death effect at the view position of each monster that gets killed. The
 * collector gathers game entities once they have Unit, View, Killed and Monster together. Filter
 * checks Monster and Killed again at execution, because the flags may change between collection
 * and Execute.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public sealed class CreateDeathVFXSystem: ReactiveSystem<GameEntity>{
    private ConfigContext configContext;
    private GameContext gameContext;
    public CreateDeathVFXSystem(Contexts contexts): base(contexts.game){
        configContext = contexts.config;
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities){
        foreach(var e in entities){
            gameContext.CreateVFX(
                configContext.gameConfig.value.deathVFXData, 
                e.view.transform.position
            );
        }
    }

    protected override bool Filter(GameEntity entity){
        return entity.isMonster && entity.isKilled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context){
        return context.CreateCollector(GameMatcher.AllOf(
            GameMatcher.Unit, GameMatcher.View, GameMatcher.Killed, GameMatcher.Monster
        ));
    }
}
