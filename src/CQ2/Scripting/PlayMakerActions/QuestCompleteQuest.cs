/*
 * Completes a quest. Unless dontShowQuestComplete is set, it also turns scripting triggers off,
 * shows the quest-complete screen with the quest's gold and exp, and plays the configured chime.
 * The action finishes only through OnComplete, which the screen calls back or which runs directly
 * when the screen is skipped.
 */
using CatQuest.Data;
using CQ2.Scripting;
using HutongGames.PlayMaker;
using UnityEngine.SceneManagement;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestCompleteQuest : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(QuestID))]
        public FsmObject questID;
        public FsmBool dontShowQuestComplete;
        QuestID quest => questID.RawValue as QuestID;

        public override void OnEnter () {
            Contexts.sharedInstance.quest.CompleteQuest (quest);
            if (!dontShowQuestComplete.Value) {
                ScriptingUtils.TriggersOff ();
                Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestComplete (quest.gold, quest.exp, OnComplete);
                Contexts.sharedInstance.audio.CreateSFX (Contexts.sharedInstance.config.gameConfig.value.questCompleteChime);
            } else {
                OnComplete ();
            }
        }

        void OnComplete () {
            // Pairs with TriggersOff on the screen path. On the skipped path it runs without a
            // matching TriggersOff first.
            ScriptingUtils.TriggersOn ();
            Finish ();
        }
    }
}
