/*
 * Conditional that checks only the input context for a move target, succeeding when one exists;
 * the entity variable plays no part in the result.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskDescription("Does the player have a move target?")]
    [TaskCategory("Cat Quest/Mobile")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class Player1HasMoveTarget : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            return Contexts.sharedInstance.input.hasInputMoveTarget ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
