/*
 * Action that copies the input context's move target transform into a shared transform. It reads
 * inputMoveTarget without checking hasInputMoveTarget first, and it always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskDescription("Stores the player's move target in a variable.")]
    [TaskCategory("Cat Quest/Mobile")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class GetPlayer1MoveTarget : Action
    {
        public SharedGameEntity entity;
        public SharedTransform storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            storeIn.Value = Contexts.sharedInstance.input.inputMoveTarget.value;

            return TaskStatus.Success;
        }
    }
}
