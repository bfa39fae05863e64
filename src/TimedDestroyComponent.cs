/*
 * Countdown before destruction, started at 0.25 by DestroyProjectileSystem.
 */
using Entitas;

[Game]
public class TimedDestroyComponent : IComponent
{
	public float remainingTime;
}
