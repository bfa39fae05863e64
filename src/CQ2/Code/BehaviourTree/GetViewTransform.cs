/*
 * Action that exposes the entity's view transform as a shared transform, so other tasks can read
 * its position. It always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
	[TaskCategory("Cat Quest/Entity")]
	public class GetViewTransform : Action
	{
        public SharedGameEntity entity;
        public SharedTransform storeIn;

		public override TaskStatus OnUpdate()
		{
            GameEntity npc = entity.Value;            
            storeIn.Value = npc.view.transform;

            return TaskStatus.Success;
        }
	}
}
