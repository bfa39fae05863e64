/*
 * Turns each pending charge request on a 2D rigidbody into a physics-timed DOTween move. The body
 * moves by direction times distance over the given duration with a cubic ease-out. The charge
 * component is then removed, so each request moves the body exactly once.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;

public sealed class AttackChargeSystem : IExecuteSystem
{
	private readonly IGroup<GameEntity> group;
	private List<GameEntity> entities = new List<GameEntity>();

	public AttackChargeSystem(Contexts contexts)
	{
		group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Rigidbody2D, GameMatcher.Charge));
	}

	public void Execute()
	{
		// The group is copied into a list first because `RemoveCharge` takes the entity out of the
		// group while the loop is running.
		group.GetEntities(entities);

		foreach (var entity in entities) {
			var rb = entity.rigidbody2D.value;
			// This stops any tween still running on the body, so a new charge replaces an
			// unfinished one instead of stacking with it.
			rb.DOKill();
			rb.DOMove(rb.position + entity.charge.direction * entity.charge.distance, entity.charge.duration)
				.SetEase(Ease.OutCubic)
				.SetUpdate(UpdateType.Fixed);
			entity.RemoveCharge();
		}
	}
}
