/*
 * Feature for the fixed-step loop; it holds only the physics systems.
 */
using UnityEngine;

public sealed class FixedUpdateSystems : Feature {

	public FixedUpdateSystems(Contexts contexts) {
		Add(new PhysicsSystems(contexts));
	}
}
