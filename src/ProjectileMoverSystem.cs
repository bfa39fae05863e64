/*
 * Each frame pushes every viewed projectile's computed position to its Rigidbody2D through
 * MovePosition, so physics moves the view to where the state systems placed it.
 */
using Entitas;

public class ProjectileMoverSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public ProjectileMoverSystem(Contexts contexts)
    {
        this.group = contexts.game.GetGroup(GameMatcher.AllOf(
                GameMatcher.Projectile,
                GameMatcher.ProjectileViewController
            ));
    }

    public void Execute()
    {
        foreach(var projectile in group)
        {
            var rb = projectile.projectileViewController.value.rb;
            rb.MovePosition(projectile.projectileState.currentPosition);
        }
    }
}
