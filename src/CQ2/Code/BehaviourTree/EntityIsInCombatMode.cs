/*
 * Condition that succeeds while the entity's isInCombatMode flag is set and fails otherwise,
 * reading the flag without changing any state.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsInCombatMode : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            return entity.isInCombatMode ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
