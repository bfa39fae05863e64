/*
 * Per-frame system order: game state, logic, views and events run first, then the cleanup
 * features, because a Feature runs its children in the order they were added.
 */
using UnityEngine;

public sealed class UpdateSystems : Feature {

	public UpdateSystems(Contexts contexts) {
		Add(new GameStateSystems(contexts));
		Add(new LogicSystems(contexts));
		Add(new ViewSystems(contexts));
		Add(new ViewLogicSystems(contexts));
		Add(new EventSystems(contexts));
		Add(new GameCleanupSystems(contexts));
		Add(new CombatCleanupSystems(contexts));
		Add(new GameStateCleanupSystems(contexts));
		Add(new MultiCleanupSystem(contexts));
	}
}
