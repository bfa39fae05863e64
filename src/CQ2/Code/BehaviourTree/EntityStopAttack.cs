/*
 * Action that drops any pending attack command component from the entity; the presence check lets
 * it succeed whether or not a command was pending.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityStopAttack : Action
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            if (entity.hasAttackCommand)
            {
                entity.RemoveAttackCommand();
            }

            return TaskStatus.Success;
        }
    }
}
