/*
 * Once per frame, calls Execute on the view controller of every entity that has one, with no other
 * component required.
 */
using Entitas;

public class UpdateProjectileViewControllerSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public UpdateProjectileViewControllerSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.ProjectileViewController));
    }

    public void Execute()
    {
        foreach (var projectile in group)
        {
            projectile.projectileViewController.value.Execute();
        }
    }
}
