/*
 * Condition that succeeds while the entity's AI state holds a non-null target and fails otherwise;
 * EntitySetTarget writes that same field and EntityGetAIStateTarget reads it.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.Windows;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityHasTarget : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            return entity.aIState.target != null ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
