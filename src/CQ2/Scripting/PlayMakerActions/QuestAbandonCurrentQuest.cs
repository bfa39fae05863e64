/*
 * Records both players' positions as a checkpoint, then abandons whichever quest game state holds
 * as current, and finishes at once. The position of the entities with player IDs 0 and 1 is read
 * directly, so both must exist.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestAbandonCurrentQuest : FsmStateAction {

        public override void OnEnter () {
            var kittyPosition = Contexts.sharedInstance.game.GetEntityWithPlayerId (0).position.value;
            var mittyPosition = Contexts.sharedInstance.game.GetEntityWithPlayerId (1).position.value;
            Contexts.sharedInstance.gameState.ReplaceCheckpoint (kittyPosition, mittyPosition, false);
            Contexts.sharedInstance.quest.AbandonQuest (Contexts.sharedInstance.gameState.currentQuest.questID);
            Finish ();
        }
    }
}
