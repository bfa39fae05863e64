/*
 * Keeps homing projectiles' target position on their target's view position each frame, and drops
 * the link to targets that are killed or despawned.
 */
using System.Collections.Generic;
using Entitas;

public class UpdateProjectileTargetPositionSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;
    readonly List<GameEntity> buffer = new List<GameEntity>();

    public UpdateProjectileTargetPositionSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.ProjectileTargetEntity));
    }

    public void Execute()
    {
        // Buffered because removing the target component changes the group during the loop.
        group.GetEntities(buffer);

        foreach (var e in buffer)
        {
            var target = e.projectileTargetEntity.value;
            if (target.isKilled || target.isDespawned)
            {
                // Removing the link takes the projectile out of this group, so later frames stop
                // updating its target.
                e.RemoveProjectileTargetEntity();
            }
            e.projectileTargetPosition.value = target.view.transform.position;
        }
    }
}
