using UnityEngine;
using Entitas;
using CatQuest.Data;

public class WorldGridSystems : Feature
{
	public WorldGridSystems(Contexts contexts)
	{
	}
}

/// This one shouldn't run on editor playmode / or game state is not normal state
public class WorldGridLogicSystems : Feature
{
	public WorldGridLogicSystems(Contexts contexts)
	{
		// Push and pop run before add and remove, so the flag changes they make are collected in
		// the same frame.
		Add(new PushGridStateSystem(contexts));
		Add(new PopGridStateSystem(contexts));

		Add(new AddGridElementSystem(contexts));
		Add(new RemoveGridElementSystem(contexts));

		// The grid update runs last, after elements have been added or removed.
		Add(new CQ1GridSystem(contexts));
	}
}
