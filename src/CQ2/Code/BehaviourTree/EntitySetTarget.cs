/*
 * Stores the shared targetEntity in the entity's AI state, where EntityHasTarget and
 * EntityGetAIStateTarget read it; a null value clears the target, and the task always succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntitySetTarget : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;


        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            entity.aIState.target = this.targetEntity.Value;

            return TaskStatus.Success;
        }
    }
}
