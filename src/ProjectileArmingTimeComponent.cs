/// <summary>
/// Arming delay; CreateProjectileSystem copies it from the command or sets 0.
/// </summary>
[Game]
public class ProjectileArmingTimeComponent : Entitas.IComponent
{
	public float value;
}
