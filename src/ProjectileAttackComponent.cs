/// <summary>
/// Holds the entity that is the source of a projectile attack.
/// </summary>
[Game]
public class ProjectileAttackComponent : Entitas.IComponent
{
	public GameEntity source;
}
