/*
 * Runs, in order, the physics simulation toggle, the movers, then the projectile systems.
 */
using Entitas;

public class PhysicsSystems : Feature
{
    public PhysicsSystems(Contexts contexts)
    {
		Add(new ExecutePhysicsSystem(contexts));
		Add(new PhysicsMoverSystem(contexts));
		Add(new ProjectilePhysicsSystems(contexts));
	}
}
