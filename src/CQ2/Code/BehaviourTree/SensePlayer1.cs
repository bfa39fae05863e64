/*
 * Behavior tree condition that succeeds while the entity with player id 0 is strictly closer than
 * sensorRadius to the owning entity.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class SensePlayer1 : Conditional
    {
        public SharedGameEntity entity;
        public SharedFloat sensorRadius;

        private GameEntity p1;

        public override void OnStart()
        {
            // The player is looked up only when the task starts, so a player entity created later
            // is not seen until the task starts again.
            p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity owner = entity.Value;
            
            // Squared lengths are compared to avoid a square root. A radius of 5 succeeds for
            // squared distances below 25, and a distance of exactly 5 fails.
            if ((p1.view.transform.position - owner.view.transform.position).sqrMagnitude < sensorRadius.Value * sensorRadius.Value)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
