/*
 * Action that turns the entity toward its target by writing the normalized view-to-view direction
 * into its facing value; a killed or despawned target makes it fail without changing facing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityLookAt : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity targetEntity = this.targetEntity.Value;

            if(targetEntity.isKilled || targetEntity.isDespawned)
                return TaskStatus.Failure;
            
            Vector3 direction = targetEntity.view.transform.position - entity.view.transform.position;
            // Normalize leaves a zero vector when both views share one position.
            direction.Normalize();
            
            entity.facing.value = direction;

            return TaskStatus.Success;
        }
    }
}
