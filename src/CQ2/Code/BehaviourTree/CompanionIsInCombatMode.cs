/*
 * Conditional that reports the entity's combat-mode flag: Success when it is set, Failure
 * otherwise, so the tree can gate companion combat branches on it.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionIsInCombatMode : Conditional
    {
        public SharedGameEntity entity;                

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            return npc.isInCombatMode ? TaskStatus.Success : TaskStatus.Failure;
        }      
    }
}
