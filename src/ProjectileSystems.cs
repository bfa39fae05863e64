using Entitas;

/// <summary>
/// Empty group; it registers no systems.
/// </summary>
public class ProjectileSystems : Feature
{
    public ProjectileSystems() { }
}

/// <summary>
/// Kept separate from the logic systems so it can run in the physics update.
/// </summary>
public class ProjectilePhysicsSystems : Feature
{
    public ProjectilePhysicsSystems(Contexts contexts)
    {
        Add(new ProjectileMoverSystem(contexts));
    }
}

/// <summary>
/// Systems for creating and controlling the logic of projectiles.
/// </summary>
public class ProjectileLogicSystems : Feature
{
    /// <summary>
    /// Order matters. Attack requests spawn projectiles first. Targets refresh before movement
    /// reads them, and movement runs before arming and destruction.
    /// </summary>
    public ProjectileLogicSystems(Contexts contexts)
    {
        Add(new ProcessProjectileAttackSystem(contexts));

        Add(new CreateProjectileSystem(contexts));
        Add(new UpdateProjectileTargetPositionSystem(contexts));
        Add(new UpdateProjectileMoverStateSystem(contexts));
        Add(new UpdateProjectileArmingStateSystem(contexts));

        Add(new DestroyProjectileSystem(contexts));
    }
}

public class ProjectileCombatSystems : Feature
{
    public ProjectileCombatSystems(Contexts contexts)
    {
        // Hit resolution is its own feature, so it can be scheduled apart from movement.
        Add(new ResolveProjectileHitSystem(contexts));
    }
}

/// <summary>
/// Systems that create and destroy a Unity GameObject with an attached ProjectileViewController.
/// </summary>
public class ProjectileViewSystems : Feature
{
    public ProjectileViewSystems(Contexts contexts)
    {
        Add(new CreateProjectileViewControllerSystem(contexts));
        Add(new DestroyProjectileViewControllerSystem(contexts));
    }
}

/// <summary>
/// Systems for updating the view controller everyframe.
/// </summary>
public class ProjectileViewLogicSystems : Feature
{
    public ProjectileViewLogicSystems(Contexts contexts)
    {
        Add(new UpdateProjectileViewControllerSystem(contexts));
    }
}
