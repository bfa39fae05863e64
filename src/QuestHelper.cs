using CatQuest.Data;
using UnityEngine;

public static class QuestHelper {

    // quest is unlocked if the prereq. is met
    public static bool IsQuestPrereqMet(QuestID questID) {
        // this is a config override that will let me play games past the
        // story prereqs..a debug thing
        if (Contexts.sharedInstance.config.gameConfig.value.noQuestPrereqs)
            return true;

        // prereq condition in mission system
        return System.Array.TrueForAll(questID.prerequisites, id =>
            Contexts.sharedInstance.quest.GetEntityWithQuestID(id).isQuestCompleted);
    }

    public static bool IsUnlocked(QuestID questID) {
        return IsQuestPrereqMet(questID);
    }

    /// <summary>
    /// Each quest ID is expected to have an entity, or the lookup fails.
    /// </summary>
    public static bool IsCompleted(QuestID questID) {
        var questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        return questEntity.isQuestCompleted;
    }
}
