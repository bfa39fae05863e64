/*
 * Records both players' current positions as a checkpoint, then starts the configured quest,
 * finishing in the same frame. Because the checkpoint is written first, it holds where the players
 * stood before the quest began.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestStartQuest : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(QuestID))]
        public FsmObject questID;

        public override void OnEnter () {
            var kittyPosition = Contexts.sharedInstance.game.GetEntityWithPlayerId (0).position.value;
            var mittyPosition = Contexts.sharedInstance.game.GetEntityWithPlayerId (1).position.value;
            Contexts.sharedInstance.gameState.ReplaceCheckpoint (kittyPosition, mittyPosition, false);
            Contexts.sharedInstance.quest.StartQuest (questID.RawValue as QuestID);
            Finish ();
        }
    }
}
