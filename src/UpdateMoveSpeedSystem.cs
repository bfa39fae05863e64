/*
 * Each frame, updates the current speed of each entity with Stats and MoveSpeed. Moving entities
 * add acceleration times deltaTime, and the rest add deceleration times deltaTime. The result is
 * clamped between 0 and the stats move speed.
 */
using Entitas;
using UnityEngine;

public sealed class UpdateMoveSpeedSystem : IExecuteSystem {
    private readonly IGroup<GameEntity> movers;
    private GameConfigData gameData;

    public UpdateMoveSpeedSystem(Contexts contexts) {
        movers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Stats, GameMatcher.MoveSpeed));
        gameData = contexts.config.gameConfig.value;
    }

    public void Execute() {
        foreach(var e in movers) {
            if(e.isMoving) {
                // For example, speed 2, acceleration 10, deltaTime 0.1 and a max of 2.5 gives 3,
                // which is clamped to 2.5.
                e.moveSpeed.value = Mathf.Clamp(e.moveSpeed.value + gameData.acceleration*Time.deltaTime, 0f, e.stats.moveSpeed.Value);
            } else {
                e.moveSpeed.value = Mathf.Clamp(e.moveSpeed.value + gameData.deceleration*Time.deltaTime, 0f, e.stats.moveSpeed.Value);
            }
        }
    }
}
