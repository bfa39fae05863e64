/*
 * Makes an entity follow a target entity or transform with hysteresis: it stops and succeeds once
 * closer than followDistance minus arriveDistance, and starts moving again only after the gap
 * grows beyond followDistance. While following, it refreshes an obstacle-avoiding steering
 * direction at most every 0.2 seconds and writes it to facing and move direction.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Follow the target using pseudo pathfinding.")]
    [TaskCategory("Cat Quest/Movement")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
    public class EntityMoveTowards : Action
    {
        // The GameEntity of this monster
        public SharedGameEntity entity;
        public SharedFloat followDistance;
        public SharedFloat arriveDistance;
        
        public SharedGameEntity targetEntity;
        public SharedTransform targetTransform;

        /// <summary>
        /// Keeps the follow state between ticks; with followDistance 3 and arriveDistance 1 the
        /// entity stops under 2, resumes above 3, and between 2 and 3 keeps its previous state.
        /// </summary>
        private bool follow;

        private Vector3 steeringDirection;

        private float lastScan = float.NegativeInfinity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            if (Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotMove))
            {
                return TaskStatus.Success;
            }

            if (targetEntity.Value != null)
            {
                if (!targetEntity.Value.isEnabled)
                {
                    return TaskStatus.Failure;
                }
                // An enabled target entity overrides targetTransform with its view transform,
                // while a disabled one fails the task.
                targetTransform.Value = targetEntity.Value.view.transform;
            }
            
            Vector3 direction = targetTransform.Value.position - entity.view.transform.position;

            float distance = direction.magnitude;
            
            float stopMovingDistance = followDistance.Value - arriveDistance.Value;

            if (distance < stopMovingDistance)
            {
                follow = false;
                entity.isMoving = false;

                return TaskStatus.Success;
            }
            
            if (!follow && distance > followDistance.Value)
            {
                follow = true;
            }
            
            // When not following, the task returns Running and leaves isMoving unchanged.
            if (follow)
            {
                // Dividing direction by distance reuses the magnitude already computed to
                // normalize it.
                if (Time.time - lastScan > 0.2f)
                {
                    // Do obstacle avoidance calculation every tick will cause performance issues, so lets use a interval
                    steeringDirection = Physics2DUtility.ObstacleAvoidanceScan(
                        entity.view.transform.position,
                        direction / distance,
                        entity.unitViewController.value.hitbox.radius,
                        0.15f,
                        Constants.LayerMask.Obstacle
                    );
                    lastScan = Time.time;
                }
                
                entity.isMoving = true;
                entity.facing.value = steeringDirection;
                entity.moveDirection.value = steeringDirection;
            }

            return TaskStatus.Running;
        }
    }
}
