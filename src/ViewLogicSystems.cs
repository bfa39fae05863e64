/*
 * Groups the projectile, AI, catnap and saving view-logic systems into one feature that runs them
 * in that order.
 */
using UnityEngine;

public class ViewLogicSystems : Feature {

	public ViewLogicSystems(Contexts contexts) {
		Add(new ProjectileViewLogicSystems(contexts));
		Add(new AIViewLogicSystems(contexts));
		Add(new CatnapViewSystem(contexts));
		Add(new SavingViewSystem(contexts));
	}
}
