/*
 * Condition that looks up the quest entity for the configured QuestID and sends yesEvent if it is
 * marked completed, noEvent otherwise.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestIsQuestCompleted : FsmStateAction {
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
            // The lookup result is dereferenced directly, so the quest must have an entity in the
            // quest context.
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID (questID.RawValue as QuestID);
            if (questEntity.isQuestCompleted) {
                Fsm.Event (yesEvent);
            } else {
                Fsm.Event (noEvent);
            }
        }
    }
}
