/*
 * Action that looks up the game entity with player id 0 and stores it in a shared variable. It
 * always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
	[TaskDescription("Get the Player 1 entity.")]
	[TaskCategory("Cat Quest/Entity")]
	public class GetPlayer1Entity : Action
    {
        public SharedGameEntity storeIn;

	    public override TaskStatus OnUpdate()
		{
            storeIn.Value = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
			return TaskStatus.Success;
		}
	}
}
