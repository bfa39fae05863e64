/*
 * Conditional that succeeds when player 1 is strictly closer than the given distance. Squared
 * lengths are compared to avoid a square root: with distance 3, a squared gap of 8.9 succeeds and
 * exactly 9 fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class IsPlayerWithinDistance : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat distance;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            return (npc.view.transform.position - player.view.transform.position).sqrMagnitude < distance.Value * distance.Value ? TaskStatus.Success : TaskStatus.Failure;
        }        
    }
}
