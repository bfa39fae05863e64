/*
 * Reacts to teleport commands on entities that have a rigidbody and a view. It moves both to the
 * target, and re-centres the camera for a camera-followed non-AI unit. If the unit lands on a
 * portal, checkpoint or interactable trigger, it sets CannotTriggerPortal. It then clears any
 * charge, roll and rigidbody tweens, and removes the command.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Entitas;
using UnityEngine;
using CircleCollider2D = UnityEngine.CircleCollider2D;
using Physics2D = UnityEngine.Physics2D;

public class TeleportUnitSystem : ReactiveSystem<GameEntity>
{
    /// <summary>
    /// This one-slot buffer means the overlap query records at most one trigger collider, so only
    /// that one is checked.
    /// </summary>
    private Collider2D[] colliders = new Collider2D[1];

    public TeleportUnitSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            var position = e.teleportCommand.position;

            e.view.transform.position = position;
            e.rigidbody2D.value.position = position;

            if (e.hasCameraFollowTarget && !e.isAIPlayer)
            {
                ProCamera2D.Instance.RecalculateTargetsMidPoint();
                ProCamera2D.Instance.CenterOnTargets();
            }
            
            // The probe circle uses the unit's rigidbody collider radius and only looks at the
            // trigger layer.
            var count = Physics2D.OverlapCircleNonAlloc(position, e.unitViewController.value.rbCollider.radius, colliders, Constants.LayerMask.Trigger);

            if (count > 0)
            {
                var go = colliders[0].gameObject;

                var isTriggerable = go.GetComponent<PortalTrigger>() != null
                                    || go.GetComponent<CheckpointTrigger>() != null
                                    || go.GetComponent<Interactable>() != null;

                if (isTriggerable)
                {
                    // The flag is OR'd in, so the unit's other flags stay as they are.
                    e.unitFlags.value |= UnitFlags.CannotTriggerPortal;
                }
            }

            if (e.hasCharge)
            {
                e.RemoveCharge();
            }
            
            if (e.hasRollCommand)
            {
                e.RemoveRollCommand();
            }
            
             // Killing the tweens last keeps any running tween from pulling the body away from the
             // new position.
             e.rigidbody2D.value.DOKill();
            e.RemoveTeleportCommand();
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasTeleportCommand && entity.hasRigidbody2D && entity.hasView;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.TeleportCommand, GameMatcher.Rigidbody2D, GameMatcher.View));
    }
}
