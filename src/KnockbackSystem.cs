/*
 * Moves knocked-back rigidbodies: on the first frame a tween pushes the body along the knockback
 * direction by its distance over its duration. Lifetime then accumulates frame time until it
 * reaches the duration, and the component is removed.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using System.Collections.Generic;

public sealed class KnockbackSystem : IExecuteSystem {

    private IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();

    public KnockbackSystem(Contexts contexts) {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Rigidbody2D, GameMatcher.Knockback));
    }

    public void Execute() {
        // Entities are copied to a list first because removing Knockback takes them out of the
        // group during the loop.
        group.GetEntities(entities);
        foreach (var e in entities) {
            if(Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotGetKnockback)) {
                e.RemoveKnockback();
                continue;
            }
            if (e.knockback.lifetime <= 0) {
                DoKnockback(e);
            }

            e.knockback.lifetime += Time.deltaTime;
            if (e.knockback.lifetime >= e.knockback.duration) {
                e.RemoveKnockback();
            }
        }
    }

    private void DoKnockback(GameEntity entity) {
        var rigidbody = entity.rigidbody2D.value;
        // Killing any running tween first stops an older knockback from fighting the new one.
        rigidbody.DOKill();
        rigidbody.DOMove(rigidbody.position + entity.knockback.direction * entity.knockback.distance, entity.knockback.duration)
            .SetEase(Ease.OutExpo)
            .SetUpdate(UpdateType.Fixed);
    }
}
