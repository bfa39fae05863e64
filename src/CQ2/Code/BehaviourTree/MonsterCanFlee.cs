/*
 * Condition that succeeds when the unit data gives a flee radius above zero and the entity is not
 * attacking, so this check fails for as long as an attack is in progress.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanFlee : Conditional
    {
        public SharedGameEntity entity;
        

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            
            bool canFlee = entity.unit.data.fleeRadius > 0f;
            bool isEngagedInAttack = entity.isAttacking;

            bool status = canFlee && !isEngagedInAttack;

            return status ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
