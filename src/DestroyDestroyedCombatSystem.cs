/*
 * Each cleanup pass destroys every combat entity flagged Destroyed.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedCombatSystem : ICleanupSystem
{
	readonly IGroup<CombatEntity> _group;
	readonly List<CombatEntity> _buffer = new List<CombatEntity>();

	public DestroyDestroyedCombatSystem(Contexts contexts)
	{
		_group = contexts.combat.GetGroup(CombatMatcher.Destroyed);
	}

	public void Cleanup()
	{
		// The buffer copy keeps destruction, which removes entities from the group, from
		// disturbing this loop.
		foreach (var entity in _group.GetEntities(_buffer))
		{
			entity.Destroy();
		}
	}
}
