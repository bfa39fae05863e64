/*
 * Action that picks a random point near the companion's current target and stores it in a shared
 * vector, for use as a move goal.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionWanderAroundTarget : Action
    {
        public SharedGameEntity entity;
        public SharedVector3 targetPosition;
        public SharedFloat distance;

        public override void OnReset()
        {
            // Resetting restores the wander distance to 1.
            this.distance = 1.0f;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            if (npc.companionAIState.target == null)
                return TaskStatus.Failure;

            // A random unit-sphere point is scaled and then flattened onto the XY plane, so the
            // offset is at most the distance but often shorter. With distance 2, the point lands
            // up to 2 units from the target.
            Vector3 random = Random.onUnitSphere * distance.Value;
            random.z = 0f;
            targetPosition.Value = npc.companionAIState.target.view.transform.position + random;
            
            return TaskStatus.Success;
        }
    }
}
