/*
 * Conditional that succeeds when the target transform lies strictly within the given distance of
 * the entity's view. Squared lengths are compared, so distance 2 passes squared gaps below 4.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class IsTargetWithinDistance : Conditional
    {        
        public SharedGameEntity entity;
        public SharedTransform targetTransform;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            bool isWithinDistance = (targetTransform.Value.position - npc.view.transform.position).sqrMagnitude < distance.Value * distance.Value;

            return isWithinDistance ? TaskStatus.Success : TaskStatus.Failure;
        }        
    }
}
