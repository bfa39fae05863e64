/*
 * Saves the game, optionally first storing both players' current positions as the checkpoint.
 * Quest progress is saved as saveQuestProgress says, and Reset turns that option on.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GameStateSaveGame : FsmStateAction
    {
        public FsmBool savePlayerPositions;
        public FsmBool saveQuestProgress;

        public override void Reset()
        {
            saveQuestProgress = true;
        }

        public override void OnEnter()
        {
            if (savePlayerPositions.Value)
            {
                // Reads player ids 0 and 1, so position saving expects both player entities to
                // exist.
                var player0 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                var player1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
                Contexts.sharedInstance.gameState.ReplaceCheckpoint(player0.position.value, player1.position.value, false);
            }

            Contexts.sharedInstance.gameState.SaveGame(saveQuestProgress.Value);
            Finish();
        }
    }
}
