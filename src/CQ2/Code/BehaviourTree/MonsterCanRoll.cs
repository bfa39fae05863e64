/*
 * Condition that permits a roll only for units whose data prefab is named Humanoid, that have a
 * positive rollInterval, whose AI rollTimer is at zero or below, and that are not attacking;
 * MonsterRoll sets that timer back to rollInterval.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanRoll : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            
            bool isHumanoid = entity.unit.data.prefab.name == "Humanoid";
            bool isConfigRollTimeGreaterThanZero = entity.unit.data.rollInterval > 0f;
            bool rollTimerElapsed = entity.aIState.rollTimer <= 0f ;
            bool isEngagedInAttack = entity.isAttacking;

            bool status = isHumanoid && isConfigRollTimeGreaterThanZero && rollTimerElapsed && !isEngagedInAttack;

            return status ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
