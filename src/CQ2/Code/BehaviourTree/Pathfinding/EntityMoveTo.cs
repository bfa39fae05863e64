/*
 * Steers an entity toward a fixed position or a transform each tick by writing its moving flag,
 * facing and move direction, and returns Running until it arrives. OnStart derives the squared
 * arrival threshold and the first random scan delay. OnUpdate then either reuses the last steering
 * direction or, once that delay has passed, asks Physics2DUtility for an obstacle-avoiding
 * direction. A movement-blocking flag or constraint ends it with success at once.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Move to a Vector3 position or Transform target, while trying to avoid obstacles.")]
    [TaskCategory("Cat Quest/Movement")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
    public class EntityMoveTo : Action
    {
        // The GameEntity of this monster
        public SharedGameEntity entity;
        /// <summary>
        /// Used as the goal unless useTargetTransform is set, in which case targetTransform is read
        /// instead.
        /// </summary>
        public SharedVector3 targetPosition;
        public bool useTargetTransform;
        public SharedTransform targetTransform;
        public bool useObstacleAvoidanceScan = true;
        public float multiplyCloseEnoughDistance = 1f;
        private Vector3 steeringDirection;
        /// <summary>
        /// Starts at negative infinity so the first update always scans; it is not reset in
        /// OnStart, so a restarted task keeps the old scan timing.
        /// </summary>
        private float lastScan = float.NegativeInfinity;
        private int mask = Constants.LayerMask.MonsterMovementObstacles;
        private float nextScanInterval;
        private float cachedDistance;

        public override void OnReset()
        {
            entity = null;
            targetPosition = Vector3.zero;
            useTargetTransform = false;
            targetTransform = null;
            useObstacleAvoidanceScan = true;
            multiplyCloseEnoughDistance = 1f;
        }

        public override void OnStart()
        {
            // Compared with a squared length, so the default multiplier gives an arrival radius of
            // 0.1 units and a multiplier of 4 gives 0.2.
            cachedDistance = 0.01f * multiplyCloseEnoughDistance;
            nextScanInterval = GetRandomScanInterval();
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            if (Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotMove) ||
                Utils.HasUnitConstraint(entity.unit.data.unitConstraints, UnitConstraints.CannotMove)
                )
            {
                // Succeeds without clearing isMoving, leaving the moving flag as it was.
                return TaskStatus.Success;
            }
            
            Vector3 direction = useTargetTransform ? targetTransform.Value.position - entity.position.value : targetPosition.Value - entity.position.value;

            // If already near the target, stop moving
            if (direction.sqrMagnitude < cachedDistance)
            {
                entity.isMoving = false;
                return TaskStatus.Success;
            }

            if (useObstacleAvoidanceScan)
            {
                // Between scans the previous steeringDirection is reused even if the target has
                // moved.
                if (Time.time - lastScan > nextScanInterval)
                {
                    // Do obstacle avoidance calculation every tick will cause performance issues, so lets use a interval.
                    // We will do obstacle avoidance calculation for every 0.4 seconds to 0.8 seconds.
                    float radius = entity.unitViewController.value.rbCollider.radius;
                    steeringDirection = Physics2DUtility.ObstacleAvoidanceScan(
                        entity.position.value,
                        direction.normalized,
                        radius,
                        radius * 0.5f,
                        mask
                    );
                    lastScan = Time.time;
                    nextScanInterval = GetRandomScanInterval();
                }
            }
            else
            {
                steeringDirection = direction.normalized;
            }
            
            entity.isMoving = true;

            // Facing follows the steering only outside rolls and attacks, while moveDirection is
            // updated on every tick.
            if (!entity.isRolling && !entity.isAttacking)
            {
                entity.facing.value = steeringDirection;
            }
            
            entity.moveDirection.value = steeringDirection;

            return TaskStatus.Running;
        }
        
        private float GetRandomScanInterval()
        {
            return UnityEngine.Random.Range(0.4f, 0.8f);
        }
    }
}
