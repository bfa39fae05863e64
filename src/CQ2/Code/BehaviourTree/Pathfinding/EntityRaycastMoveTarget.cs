/*
 * Pulls a move target back to the land boundary: a ray from the entity's view toward movePosition,
 * up to raycastDistance long, replaces movePosition with the hit point when it strikes the
 * boundary layer and leaves it unchanged otherwise. The task always succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Movement")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
    public class EntityRaycastMoveTarget : Action
    {
        public SharedGameEntity entity;
        public SharedVector3 movePosition;
        public float raycastDistance;

        private RaycastHit2D[] hitInfo = new RaycastHit2D[1];

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            Vector3 direction = movePosition.Value - entity.view.transform.position;

            int count = Physics2D.RaycastNonAlloc(entity.view.transform.position, direction, hitInfo, raycastDistance, Constants.LayerMask.LandBoundary);
            if (count > 0)
            {
                movePosition.Value = hitInfo[0].point;
            }
            return TaskStatus.Success;
        }
    }
}
