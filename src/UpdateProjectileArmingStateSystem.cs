/*
 * Counts down each projectile's arming time with the framework time service and activates it once
 * the time runs out. For example, arming 0.25 with dt 0.1 leaves 0.15, 0.05, then -0.05, so
 * activation happens on the third frame.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateProjectileArmingStateSystem : IExecuteSystem
{
    private ITimeService timeService;

    readonly IGroup<GameEntity> group;
    readonly List<GameEntity> buffer = new List<GameEntity>();

    public UpdateProjectileArmingStateSystem(Contexts contexts)
    {
        this.timeService = contexts.framework.timeService.value;

        group = contexts.game.GetGroup(
            Matcher<GameEntity>.AllOf(
                GameMatcher.Projectile,
                GameMatcher.ProjectileArmingTime
            ));
    }

    public void Execute()
    {
        var deltaTime = timeService.deltaTime;

        // Copied into a buffer because removing the arming component drops the entity from the
        // group during the loop.
        group.GetEntities(buffer);

        foreach (var entity in buffer)
        {
            entity.projectileArmingTime.value -= deltaTime;

            if (entity.projectileArmingTime.value <= 0f)
            {
                entity.isActive = true;
                // Removing the component keeps the projectile from being processed again.
                entity.RemoveProjectileArmingTime();
            }
        }
    }
}
