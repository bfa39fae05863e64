/*
 * Condition that succeeds when the AI-state target is strictly closer than fleeDistance, comparing
 * squared position offsets: with fleeDistance 3, a target 2 units away passes and one 4 units away
 * fails. A target must be set first.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterIsTargetWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat fleeDistance;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity target = entity.aIState.target;
            
            Vector3 fleeDir = target.position.value - entity.position.value;
            float sqrDist = fleeDistance.Value * fleeDistance.Value;

            bool status = fleeDir.sqrMagnitude < sqrDist;

            return status ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
