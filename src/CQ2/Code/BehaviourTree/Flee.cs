/*
 * Action that moves the companion away from player 1 until they are far enough apart. While they
 * are too close it sets facing and move direction each tick and returns Running. Once the gap is
 * large enough it clears the moving flag and returns Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Companion")]
    public class Flee : Action
    {
        public SharedGameEntity entity;

        /// <summary>
        /// Holds only the current tick's direction, because it is recomputed from the two positions
        /// at the start of every update.
        /// </summary>
        private Vector3 fleeDirection;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

            fleeDirection = npc.view.transform.position - player.view.transform.position;
            // The check uses the squared distance, so 0.25 means more than 0.5 units apart.
            if (fleeDirection.sqrMagnitude > 0.25f)
            {
                npc.isMoving = false;
                return TaskStatus.Success;
            }
            else
            {
                // When both entities share a spot, a random direction with X and Y in 0 to 1
                // stands in, so the normalize step below still has a heading.
                if (fleeDirection.sqrMagnitude <= Mathf.Epsilon)
                {
                    fleeDirection = new Vector3(Random.value, Random.value, 0f);                    
                }

                // Rotating 25 degrees about Z angles the escape away from the straight line. For
                // example, (1,0,0) becomes about (0.91,0.42,0).
                fleeDirection = Quaternion.Euler(0, 0, 25f) * fleeDirection;
                fleeDirection.Normalize();

                npc.isMoving = true;
                npc.facing.value = fleeDirection;
                npc.moveDirection.value = fleeDirection;

                return TaskStatus.Running;
            }
        }
    }
}
