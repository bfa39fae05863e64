/*
 * Sets whether each of the two players, player ids 0 and 1, may move, then finishes.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class PlayerSetMovable : FsmStateAction
    {
        public FsmBool isPlayer1Movable;
        public FsmBool isPlayer2Movable;

        public override void OnEnter()
        {
            SetMovable(0, isPlayer1Movable);
            SetMovable(1, isPlayer2Movable);

            Finish();
        }

        void SetMovable(int playerId, FsmBool movable)
        {
            var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
            // A player id with no entity is skipped, so the action still runs when only one player
            // exists.
            if (player != null)
            {
                player.isMovable = movable.Value;
            }
        }
    }
}
