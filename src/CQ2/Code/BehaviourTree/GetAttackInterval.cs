/*
 * Action that copies the entity's unit data attack interval into a shared float and always
 * succeeds, so later tasks can wait on it.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{

	[TaskCategory("Cat Quest/Entity")]
	public class GetAttackInterval : Action
	{
        public SharedGameEntity entity;

		public SharedFloat storeIn;

		public override TaskStatus OnUpdate()
		{
            GameEntity npc = entity.Value;            
			storeIn.Value = npc.unit.data.attackInterval;

            return TaskStatus.Success;
		}
	}
}
