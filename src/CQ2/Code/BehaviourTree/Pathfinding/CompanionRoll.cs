/*
 * Action that issues a roll command moving the companion directly away from the target, over the
 * companion's roll distance stat.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionRoll : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            GameEntity attackTarget = targetEntity.Value;

            // With no target there is nothing to roll from, so the task succeeds without issuing a
            // command.
            if(attackTarget == null)
            {
                return TaskStatus.Success;
            }

            // The vector points from the target's position component toward the companion's view,
            // which is away from the target.
            Vector3 direction = npc.view.transform.position - attackTarget.position.value;
            npc.ReplaceRollCommand(direction.normalized, npc.stats.rollDistance.Value, Time.time);

            return TaskStatus.Success;
        }
    }
}
