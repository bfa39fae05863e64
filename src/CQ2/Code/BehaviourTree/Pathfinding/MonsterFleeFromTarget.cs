/*
 * Moves a monster straight away from its AI-state target while the target is within fleeDistance,
 * returning Running; once the gap exceeds fleeDistance it clears the moving flag and succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Flee from target")]
    [TaskCategory("Cat Quest/Monster")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
    public class MonsterFleeFromTarget : Action
    {
        // The GameEntity of this monster
        public SharedGameEntity entity;
        public SharedFloat fleeDistance;
        
        private Vector3 fleeDirection;

        public override void OnReset()
        {
            entity = null;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity target = entity.aIState.target;
            Vector3 direction = target.position.value - entity.position.value;
            if (direction.magnitude > fleeDistance.Value)
            {
                entity.isMoving = false;
                return TaskStatus.Success;
            }

            // Negating the offset points away from the target: a target at (2,0) from a monster at
            // the origin, with fleeDistance 5, gives a flee direction of (-1,0).
            fleeDirection = (-direction).normalized;
            
            entity.isMoving = true;
            entity.facing.value = fleeDirection;
            entity.moveDirection.value = fleeDirection;

            return TaskStatus.Running;
        }
    }
}
