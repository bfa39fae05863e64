/*
 * Behaviour tree action that halts the companion's movement and issues an attack command aimed at
 * the shared target entity. It finishes in one tick with Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionAttack : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            GameEntity attackTarget = targetEntity.Value;

            npc.isMoving = false;
            
            // The vector runs from the companion toward the target. It is normalized so that only
            // the heading goes into the command, together with the current time.
            Vector3 direction = attackTarget.view.transform.position - npc.view.transform.position;            
            npc.ReplaceAttackCommand(direction.normalized, Time.time);

            return TaskStatus.Success;
        }
    }
}
