/// <summary>
/// Launch settings object, shared by reference between a command entity and its projectile.
/// </summary>
[Game]
public class ProjectileLaunchParamsComponent : Entitas.IComponent
{
    public ProjectileLaunchParams value;
}
