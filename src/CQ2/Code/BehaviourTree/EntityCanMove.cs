/*
 * Conditional that succeeds only while the entity is flagged movable, letting movement branches be
 * skipped for entities that may not move.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
	public class EntityCanMove : Conditional
	{
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
		{
            GameEntity npc = entity.Value;
            
            return (npc.isMovable) ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}
