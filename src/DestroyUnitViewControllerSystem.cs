/*
 * Each frame, deactivates the view of every destroyed entity that still has a unit view
 * controller, with zero duration, and removes the controller component.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class DestroyUnitViewControllerSystem : IExecuteSystem
{
	private IGroup<GameEntity> group;
	/// <summary>
	/// Entities are copied into this buffer because RemoveUnitViewController drops them from the
	/// group mid-loop.
	/// </summary>
	List<GameEntity> entities = new List<GameEntity>();
	
	public DestroyUnitViewControllerSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.Destroyed));
	}

	public void Execute()
	{
		group.GetEntities(entities);

		foreach (GameEntity e in entities)
		{
			UnitViewController vc = e.unitViewController.value;
			vc.Deactivate(0f, true);
			e.RemoveUnitViewController();
		}
	}
}
