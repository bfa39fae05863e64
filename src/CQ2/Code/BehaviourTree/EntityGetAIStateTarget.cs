/*
 * Copies the target held in the entity's AI state into the shared targetEntity variable so later
 * tasks in the tree can read it; it always succeeds, and a null target is copied as null.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CatQuest.Data;
using Entitas.Unity;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class EntityGetAIStateTarget : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        public override void OnReset()
        {
            entity = null;
            targetEntity = null;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            targetEntity.Value = entity.aIState.target;

            return TaskStatus.Success;
        }
    }
}
