using Entitas;

/// <summary>
/// Seconds left before destruction; DestroyProjectileSystem counts it down.
/// </summary>
public class TimedDestroyComponent : IComponent
{
	public float remainingTime;
}
