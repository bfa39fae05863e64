/*
 * Marks the configured quest complete through the quest context and finishes at once, with no
 * completion screen, sound or trigger toggling.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestCompleteSubQuest : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(QuestID))]
        public FsmObject questID;
        QuestID quest => questID.RawValue as QuestID;

        public override void OnEnter () {
            Contexts.sharedInstance.quest.CompleteQuest (quest);
            Finish ();
        }
    }
}
