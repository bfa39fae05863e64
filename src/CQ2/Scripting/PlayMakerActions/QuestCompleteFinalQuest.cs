/*
 * Sets the quest context's final-quest-completed flag, passes the configured achievement ID to the
 * achievement check delegate, and finishes in the same frame.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using UnityEngine.SceneManagement;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class QuestCompleteFinalQuest : FsmStateAction {

        public AchievementID achievementID;

        public override void OnEnter () {
            Contexts.sharedInstance.quest.isFinalQuestCompleted = true;
            AchievementSystem.checkAchievement.Invoke(achievementID);
            Finish ();
        }
    }
}
