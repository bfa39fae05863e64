/*
 * Condition that succeeds when a target exists and sits strictly within distance of the entity,
 * comparing squared view offsets to skip a square root: with distance 2 a squared offset under 4
 * passes, and a null target fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsTargetWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity targetEntity = this.targetEntity.Value;

            bool status = targetEntity != null && (targetEntity.view.transform.position - entity.view.transform.position).sqrMagnitude < distance.Value * distance.Value;

            return status ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
