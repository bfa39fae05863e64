/*
 * Condition that looks up the quest entity for the configured QuestID and asks QuestHelper whether
 * it is unlocked, sending yesEvent or noEvent.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestIsQuestUnlocked : FsmStateAction {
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
            var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID (questID.RawValue as QuestID);
            // The ID passed to the helper is read back from the entity's questID component rather
            // than taken from the field.
            var ret = QuestHelper.IsUnlocked (questEntity.questID.value);
            if (ret) {
                Fsm.Event (yesEvent);
            } else {
                Fsm.Event (noEvent);
            }
        }
    }
}
