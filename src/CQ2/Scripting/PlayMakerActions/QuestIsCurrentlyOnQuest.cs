/*
 * Condition that sends yesEvent when game state has a current quest whose ID equals the configured
 * QuestID, and sends noEvent otherwise, then finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestIsCurrentlyOnQuest : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(QuestID))]
        public FsmObject questID;

        public FsmEvent yesEvent;
        public FsmEvent noEvent;

        public override void Reset () {
            yesEvent = null;
            noEvent = null;
        }

        public override void OnEnter () {
            // The && short-circuit keeps currentQuest from being read when game state has no
            // current quest.
            var ret = Contexts.sharedInstance.gameState.hasCurrentQuest && Contexts.sharedInstance.gameState.currentQuest.questID == questID.RawValue as QuestID;
            if (ret) {
                Fsm.Event (yesEvent);
            } else {
                Fsm.Event (noEvent);
            }
            Finish ();
        }
    }
}
