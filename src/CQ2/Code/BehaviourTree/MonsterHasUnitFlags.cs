/*
 * Condition that succeeds when HasUnitFlag reports the configured unitFlags on the entity's
 * current flags, letting a tree branch on states such as CannotMove or CannotAttack.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterHasUnitFlags : Conditional
    {
        public SharedGameEntity entity;
        public UnitFlags unitFlags;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            bool status = entity.unitFlags.value.HasUnitFlag(this.unitFlags);

            return status ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
