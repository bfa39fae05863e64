/*
 * Creates one quest entity per database entry at initialization. After that it reacts to quest
 * command components: Start, Complete and Abandon update the started and completed flags, the game
 * state's current and next quest, rewards, undo data and saves, and they drive the quest
 * controllers. The command is removed once handled. Each frame, every started quest that has a
 * controller gets a ManualUpdate call.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using CatQuest.Data;

public class QuestLogicSystems : Feature {
    public QuestLogicSystems(Contexts contexts) {
        Add(new InitializeQuestSystem(contexts));
        Add(new ProcessQuestCommandSystem(contexts));
        Add(new UpdateQuestControllerSystem(contexts));
    }
}

public class InitializeQuestSystem : IInitializeSystem {
    Contexts contexts;

    public InitializeQuestSystem(Contexts contexts) {
        this.contexts = contexts;
    }

    public void Initialize() {
        // create quest entities
        foreach (var questID in BaseDatabase<QuestDatabase, QuestID>.Instance.entries) {
            contexts.quest.CreateQuest(questID);
        }
    }
}

/// <summary>
/// Fires for quest entities that gained a command since the last run, and only for those that have
/// a quest ID.
/// </summary>
public class ProcessQuestCommandSystem : ReactiveSystem<QuestEntity> {
    Contexts contexts;

    public ProcessQuestCommandSystem(Contexts contexts) : base(contexts.quest) {
        this.contexts = contexts;
    }

    protected override void Execute(List<QuestEntity> entities) {
        foreach (QuestEntity e in entities) {
            switch (e.questCommand.value) {
                case QuestCommand.Start:
                    contexts.gameState.ReplaceCurrentQuest(e.questID.value);
                    
                    e.isQuestStarted = true;
                    e.isQuestCompleted = false;
                    
                    // Saved progress is loaded before the controller starts, so the FSM is enabled
                    // already at the saved state.
                    StartQuestController(e);

                    // to address a bug where there's an MM process starting (codeman?) and subsequently overriding the quest...
                    bool isStartingQuest = e.questID.value.name.Equals("MainQuest_001", System.StringComparison.Ordinal);

                    // save the game state right away
                    contexts.gameState.SaveGame(isStartingQuest);
                    break;
                case QuestCommand.Complete:
                    e.isQuestStarted = false;
                    e.isQuestCompleted = true;
                    // A completed sub-quest only ends its controller and loses its sub-quest mark.
                    // The current quest, undo data, rewards and saving are left unchanged.
                    if (e.isSubQuest) {
                        // only want to call End during sub-quest complete...maybe in the future generalize this...
                        EndQuestController(e);

                        // a way to reset things so game needs to do the end things manually
                        e.isSubQuest = false;
                    }
                    else {

                        // Completion keeps the recorded changes by discarding their undo data;
                        // Abandon reverts them first.
                        GameStateUndo.Clear();

                        // end the quest's fsm
                        EndQuestController(e);

                        // The current quest is cleared only after the controllers have ended.
                        contexts.gameState.ReplaceCurrentQuest(null);

                        var id = e.questID.value;
                        // Main quests move the next quest along the data's chain. Side quests
                        // trigger only their achievement check. Both kinds receive their
                        // experience and gold.
                        if (id.isMainQuest) {
                            contexts.gameState.ReplaceNextQuest(e.questID.value.nextQuest);
                            Debug.Log("[GA_DEBUG]: Main Quest Complete: " + e.questID.value.title);
                            bool isCompletingPrologue = e.questID.value.name.Equals("MainQuest_001", System.StringComparison.Ordinal);
                            if (isCompletingPrologue) {
                                AchievementSystem.checkAchievement.Invoke(AchievementID.CatventureBegins);
                            }
                            AchievementSystem.checkAchievement.Invoke(AchievementID.PawsTogether);
                        }
                        if (id.isSideQuest) {
                            Debug.Log("[GA_DEBUG]: Side Quest Complete: " + e.questID.value.title);
                            AchievementSystem.checkAchievement.Invoke(AchievementID.FurriendOfThePeople);
                        }
                        // Rewards are added to the existing totals: with 100 experience and a
                        // quest worth 25, the new total is 125.
                        contexts.gameState.ReplaceExperience(contexts.gameState.experience.value + id.exp);
                        contexts.gameState.ReplaceGold(contexts.gameState.gold.value + id.gold);

                        contexts.gameState.SaveGame(true);
                    }

                    break;
                case QuestCommand.Abandon:
                    // Every change recorded since the last clear is rolled back before the quest's
                    // flags are reset and its controllers are ended.
                    GameStateUndo.RevertAll();
                    GameStateUndo.Clear();

                    e.isQuestStarted = false;
                    e.isQuestCompleted = false;

                    EndQuestController(e);

                    contexts.gameState.ReplaceCurrentQuest(null);

                    // save the game state right away
                    contexts.gameState.SaveGame(true);
                    break;
            }

            // Runs after every case, including a command value that matches none of them.
            e.RemoveQuestCommand();
        }
    }

    protected override bool Filter(QuestEntity entity) {
        return entity.hasQuestID;
    }

    protected override ICollector<QuestEntity> GetTrigger(IContext<QuestEntity> context) {
        return context.CreateCollector(QuestMatcher.QuestCommand);
    }

    private void StartQuestController(QuestEntity e) {
        e.questController.value.LoadQuestController();
        e.questController.value.StartQuestController();
    }

    /// <summary>
    /// Sub-quests found through the parent index are ended and cleared first, and the parent last.
    /// A sub-quest without a controller still has its saved state cleared.
    /// </summary>
    private void EndQuestController(QuestEntity e) {
        // a nasty bug where quest's fsm is still running even after completed..
        var subQuests = Contexts.sharedInstance.quest.GetEntitiesWithQuestParent(e.questID.value);
        foreach (var subQuest in subQuests) {
            if (subQuest.hasQuestController) {
                subQuest.questController.value.EndQuestController();
            }

            // to fix another bug where quest state leftover...
            ClearQuestState(subQuest);
        }

        if (e.hasQuestController) {
            e.questController.value.EndQuestController();
        }

        // to fix another bug where quest state leftover...
        ClearQuestState(e);
    }

    /// <summary>
    /// With current set to null, the next LoadQuestController sees no saved state and starts from
    /// the authored start state.
    /// </summary>
    private void ClearQuestState(QuestEntity e) {
        e.questState.current = null;
        e.questState.history.Clear();
    }
}

public class UpdateQuestControllerSystem : IExecuteSystem {
    QuestContext questContext;
    IGroup<QuestEntity> group;

    public UpdateQuestControllerSystem(Contexts contexts) {
        questContext = contexts.quest;
        // Only entities that have both a controller and the started flag are updated.
        group = questContext.GetGroup(QuestMatcher.AllOf(QuestMatcher.QuestController, QuestMatcher.QuestStarted));
    }

    public void Execute() {
        foreach (var e in group) {
            var qc = e.questController.value;
            qc.ManualUpdate();
        }
    }
}
