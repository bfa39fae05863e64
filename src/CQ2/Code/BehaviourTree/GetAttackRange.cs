/*
 * Action that copies the entity's attackRange component value into a shared float and always
 * succeeds, for use by later distance checks.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{

	[TaskCategory("Cat Quest/Entity")]
	public class GetAttackRange : Action
	{
        public SharedGameEntity entity;
		public SharedFloat storeIn;

		public override TaskStatus OnUpdate()
		{
            GameEntity npc = entity.Value;            
            storeIn.Value = npc.attackRange.value;

            return TaskStatus.Success;
        }
	}
}
