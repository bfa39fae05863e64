/*
 * Conditional that succeeds while the companion's AI state holds a target entity and fails when
 * that target is null, so the tree can branch on having a focus.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionHasTarget : Conditional
    {
        public SharedGameEntity entity;        

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            return (npc.companionAIState.target != null) ? TaskStatus.Success : TaskStatus.Failure;
        }      
    }
}
