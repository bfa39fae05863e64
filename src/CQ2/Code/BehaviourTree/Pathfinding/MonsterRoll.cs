/*
 * Starts a roll away from both players. It sums the away vectors from each player, turns the
 * result by a random whole angle about the z axis, restarts the AI roll timer from the unit's
 * rollInterval and replaces any pending roll command, always succeeding.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using UnityEngine.AI;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskCategory("Cat Quest/Monster")]
    public class MonsterRoll : Action
    {
        // The GameEntity of this monster
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
            GameEntity player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player1);
            GameEntity player2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(PlayerId.Player2);

            Vector3 directionPlayer1 = entity.position.value - player1.position.value;
            Vector3 directionPlayer2 = entity.position.value - player2.position.value;

            Vector3 rollDirection = (directionPlayer1 + directionPlayer2).normalized;

            // The integer Random.Range excludes its upper bound, so angles run from -135 to 134
            // degrees.
            int angle = UnityEngine.Random.Range(-135, 135);

            rollDirection = (Quaternion.Euler(0, 0, angle) * rollDirection);
            
            entity.aIState.rollTimer = entity.unit.data.rollInterval;
            
            entity.ReplaceRollCommand(rollDirection.normalized, 1.1f, Time.time);

            return TaskStatus.Success;
        }
    }
}
