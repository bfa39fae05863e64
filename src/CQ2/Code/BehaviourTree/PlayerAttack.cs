/*
 * Action that stops the entity and issues an attack command aimed at targetTransform, built from
 * the normalized view-to-target offset and stamped with Time.time; Replace overwrites any attack
 * command already pending.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CatQuest.Data;
using Entitas.Unity;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class PlayerAttack : Action
    {
        public SharedGameEntity entity;
        public SharedTransform targetTransform;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            entity.isMoving = false;
 
            Vector3 lookDirection = targetTransform.Value.position - entity.view.transform.position;

            entity.ReplaceAttackCommand(lookDirection.normalized, Time.time);

            return TaskStatus.Success;
        }
    }
}
