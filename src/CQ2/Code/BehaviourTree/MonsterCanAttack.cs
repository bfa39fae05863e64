/*
 * Condition that allows an attack only when the unit data has positive range and interval, no
 * runtime flag or data constraint forbids attacking, and the cooldown has run: with lastAttackTime
 * 5 and the shared attackInterval 1.5 it succeeds once Time.time passes 6.5.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterCanAttack : Conditional
    {
        public SharedGameEntity entity;

        public SharedFloat attackInterval;
        public SharedFloat lastAttackTime;


        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            
            bool canAttack = entity.unit.data.attackRange > 0 &&
                entity.unit.data.attackInterval > 0f &&
                !entity.unitFlags.value.HasUnitFlag(UnitFlags.CannotAttack) &&
                !Utils.HasUnitConstraint(entity.unit.data.unitConstraints, UnitConstraints.CannotAttack) &&
                Time.time > lastAttackTime.Value + attackInterval.Value;

            return canAttack ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
