/*
 * Moves a monster away from both players at once until no player hitbox overlaps a circle of
 * radius fleeDistance around it, then clears its moving flag and succeeds. While fleeing, it
 * writes the direction to facing and move direction and returns Running. Both player entities are
 * looked up on every tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine.AI;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Flee from players")]
    [TaskCategory("Cat Quest/Monster")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
    public class MonsterFleeFromPlayers : Action
    {
        // The GameEntity of this monster
        public SharedGameEntity entity;
        public SharedFloat fleeDistance;
        
        private Vector3 fleeDirection;

        public override void OnReset()
        {
            entity = null;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player1);
            GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player2);

            Vector3 directionPlayer1 = entity.position.value - player1.position.value;
            Vector3 directionPlayer2 = entity.position.value - player2.position.value;

            // Summing the two away vectors lets the farther player's longer vector weigh more; a
            // monster at (0,0) with players at (2,0) and (0,2) gets (-0.71,-0.71).
            fleeDirection = (directionPlayer1 + directionPlayer2).normalized;

            if (Physics2DUtility.OverlapCircle(entity.position.value, fleeDistance.Value, Constants.LayerMask.PlayerHitbox) == 0)
            {
                entity.isMoving = false;
                return TaskStatus.Success;
            }
            
            entity.isMoving = true;
            entity.facing.value = fleeDirection;
            entity.moveDirection.value = fleeDirection;

            return TaskStatus.Running;
        }
    }
}
