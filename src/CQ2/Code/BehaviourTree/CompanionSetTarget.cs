/*
 * Action that writes the shared target entity into the companion's AI state, where
 * CompanionHasTarget and the other companion tasks read it back.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionSetTarget : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        /// <summary>
        /// Resetting clears both shared variable references.
        /// </summary>
        public override void OnReset()
        {
            this.entity = null;
            this.targetEntity = null;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            npc.companionAIState.target = targetEntity.Value;
            
            return TaskStatus.Success;
        }
    }
}
