/*
 * Decorator that, on each update, copies the view transform of the currently selected input entity
 * into the shared target transform, then continues with the base decorator behaviour.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskDescription("Stores the player's move target in a variable.")]
    [TaskCategory("Cat Quest/Mobile")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class RefreshAttackTarget : Decorator
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;

        /// <summary>
        /// Returning true marks this decorator as one that Behavior Designer may reevaluate.
        /// </summary>
        public override bool CanReevaluate()
        {
            return true;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            // With no selection, the last stored transform is kept rather than cleared.
            if(Contexts.sharedInstance.input.hasInputSelectedGameEntity)
            {                                
                targetTransform.Value = Contexts.sharedInstance.input.inputSelectedGameEntity.value.view.transform;
            }

            return base.OnUpdate();            
        }
    }
}
