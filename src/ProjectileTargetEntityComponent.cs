/*
 * Optional entity a projectile aims at, copied only when present.
 */
using Entitas;

[Game]
public class ProjectileTargetEntityComponent : IComponent
{
	public GameEntity value;
}
