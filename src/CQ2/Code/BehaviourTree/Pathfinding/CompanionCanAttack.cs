/*
 * Conditional that allows an attack only when the companion has attacks left and its attack delay
 * is exactly zero. A remaining delay of 0.01 fails even with attacks left.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Companion")]
    public class CompanionCanAttack : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;

            bool canAttack = npc.companionAIState.attacksLeft > 0 && npc.companionAIState.attackDelayTimeRemaining == 0f;

            return canAttack ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
