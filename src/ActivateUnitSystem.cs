/*
 * Each frame, processes non-player units that have a view controller and are flagged
 * ToBeActivated. Monsters and NPCs become active and run a 0.5s view activation, and the flag is
 * cleared for every matched entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ActivateUnitSystem : IExecuteSystem
{
	private IGroup<GameEntity> group;
	/// <summary>
	/// Entities are copied into this buffer, so clearing the flag can drop them from the group
	/// while the loop runs.
	/// </summary>
	List<GameEntity> entities = new List<GameEntity>();
	
	public ActivateUnitSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.ToBeActivated).NoneOf(GameMatcher.PlayerControlled));
	}

	public void Execute()
	{
		group.GetEntities(entities);

		foreach (GameEntity e in entities)
		{
			if(e.isMonster || e.isNPC) {
				e.isActive = true;
				UnitViewController vc = e.unitViewController.value;
				vc.Activate(0.5f);
			}
			e.isToBeActivated = false;
		}
	}
}
