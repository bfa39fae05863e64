/// <summary>
/// Commands for projectile entities.
/// </summary>
public enum ProjectileCommand
{
    Spawn,
}
