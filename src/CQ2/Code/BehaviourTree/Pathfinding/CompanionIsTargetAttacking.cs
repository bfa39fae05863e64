/*
 * Conditional that succeeds when the companion's current target is attacking and the companion
 * stands inside that target's own attack range.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionIsTargetAttacking : Conditional
    {
        public SharedGameEntity entity;

        public override void OnReset()
        {
            this.entity = null;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            // A null target means there is nothing to react to, so the check fails.
            var target = npc.companionAIState.target;
            if (target == null)
            {
                return TaskStatus.Failure;
            }

            // Squaring the target's range allows a squared-distance comparison. A range of 3 gives
            // 9, so a companion 2.5 units away (6.25) counts as in range.
            var attackRansqr = target.attackRange.value * target.attackRange.value;
            bool inRange = (target.view.transform.position - npc.view.transform.position).sqrMagnitude < attackRansqr;
            
            // The attack only counts while its animation time lies between 0.60 inclusive and 0.90
            // exclusive. A value of 0.90 already fails.
            bool isAttackAnimTime = target.isAttacking && target.hasAttackAnimationTime && (target.attackAnimationTime.value >= 0.60f && target.attackAnimationTime.value < 0.90f);
            
            return (inRange && isAttackAnimTime) ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
