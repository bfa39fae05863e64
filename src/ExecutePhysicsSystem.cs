using Entitas;
using UnityEngine;

public class ExecutePhysicsSystem : IInitializeSystem, ITearDownSystem
{
	public ExecutePhysicsSystem(Contexts contexts)
	{
		// Physics stays off from construction until Initialize, so nothing simulates before the
		// game state starts.
		Physics2D.autoSimulation = false;
	}

	public void Initialize()
	{
		// Make Physics engine simulate now that GameState = Game.
		Physics2D.autoSimulation = true;
	}

	public void TearDown()
	{
		// Make Physics engine stop simulation now that GameState != Game.
		Physics2D.autoSimulation = false;
	}
}
