/*
 * Behaviour-tree action that starts an attack by firing the attack animator trigger on the
 * entity's view and stamping lastAttackTime with Time.time, so cooldown checks that add an
 * interval to lastAttackTime hold off the next attack.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityAttack : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public SharedFloat lastAttackTime;


        public override void OnReset()
        {
            entity = null;
            targetEntity = null;
            lastAttackTime = 0f;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            entity.unitViewController.value.SetAnimatorTrigger(Constants.AnimatorHash.AttackTrigger);
            lastAttackTime.Value = Time.time;

            return TaskStatus.Success;
        }
    }
}
