/*
 * Action that clears the entity's moving flag and succeeds at once, leaving its move direction and
 * facing values as they were.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Movement")]
    public class EntityStopMove : Action
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            entity.isMoving = false;

            return TaskStatus.Success;
        }
    }
}
