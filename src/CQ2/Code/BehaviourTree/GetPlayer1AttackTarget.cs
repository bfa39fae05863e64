/*
 * Action that stores the view transform of the entity selected in the input context. It reads that
 * selection directly, without checking hasInputSelectedGameEntity, so a selected entity must
 * already exist.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskDescription("Stores the player's attack target in a variable.")]
    [TaskCategory("Cat Quest/Mobile")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class GetPlayer1AttackTarget : Action
    {
        public SharedGameEntity entity;
        public SharedTransform storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            storeIn.Value = Contexts.sharedInstance.input.inputSelectedGameEntity.value.view.transform;

            return TaskStatus.Success;
        }
    }
}
