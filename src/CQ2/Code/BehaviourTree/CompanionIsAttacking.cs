/*
 * Conditional that succeeds when the entity is attacking or still has an attack command pending;
 * either flag alone is enough, and it fails only when both are absent.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionIsAttacking : Conditional
    {
        public SharedGameEntity entity;                

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            return (npc.isAttacking || npc.hasAttackCommand) ? TaskStatus.Success : TaskStatus.Failure;
        }      
    }
}
