using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityCanAttack : Conditional
    {
        public SharedGameEntity entity;

        public SharedFloat lastAttackTime;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            // If Range or Interval itslef is 0; means this unit does not have any attack capability.
            // return failure as the unit cannot attack
            if (entity.unit.data.attackRange == 0 || entity.unit.data.attackInterval == 0)
            {
                return TaskStatus.Failure;
            }

            // Strictly greater, so a call on the same frame as the attack fails.
            if (Time.time > lastAttackTime.Value + entity.unit.data.attackInterval)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
