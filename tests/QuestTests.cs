using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class QuestTests
{
    QuestID quest, nextQuest;
    SpellData rewardSpell;
    Contexts contexts;
    Entitas.Systems systems;
    PlayMakerFSM questMachine;

    // A new game with a main quest whose machine (made in PlayMaker's editor) starts in "Talk",
    // which teaches a spell, and goes on to "Done", which completes the quest. The quest systems
    // run as LogicSystems has them, after the game-state systems.
    void SetUp()
    {
        contexts = InventoryCommandTests.NewGame(heroMana: 10);
        contexts.game.GetEntityWithPlayerId(0).AddPosition(new Vector3(1f, 2f, 0f));
        contexts.game.GetEntityWithPlayerId(1).AddPosition(new Vector3(2f, 2f, 0f));
        quest = ScriptableObject.CreateInstance<QuestID>();
        quest.name = "MainQuest_002";
        quest.isMainQuest = true;
        quest.gold = 40;
        quest.exp = 30;
        nextQuest = ScriptableObject.CreateInstance<QuestID>();
        nextQuest.name = "MainQuest_003";
        quest.nextQuest = nextQuest;
        var database = InventoryCommandTests.Database<QuestDatabase>();
        database.entries.Add(quest);
        database.entries.Add(nextQuest);
        GameStateUndo.Clear();

        systems = new Entitas.Systems();
        systems.Add(new GameStateSystems(contexts));
        systems.Add(new QuestLogicSystems(contexts));
        systems.Initialize();

        var questObject = new GameObject(quest.name);
        questObject.SetActive(false);
        var controller = questObject.AddComponent<QuestController>();
        controller.questID = quest;
        controller.fsm = questMachine = questObject.GetComponent<PlayMakerFSM>();
        rewardSpell = ScriptableObject.CreateInstance<SpellData>();
        var fsm = questMachine.Fsm;
        var states = (List<FsmState>)typeof(Fsm).GetField("states", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fsm);
        states.Add(new FsmState(fsm, "Talk", new FsmStateAction[]
        {
            new GameStateAddSpell { spellDataObject = new FsmObject { Value = rewardSpell }, autoEquip = false, level = 1 }
        }));
        states.Add(new FsmState(fsm, "Done", new FsmStateAction[]
        {
            new QuestCompleteQuest { questID = new FsmObject { Value = quest }, dontShowQuestComplete = true }
        }));
        fsm.StartState = "Talk";
        questObject.SetActive(true);
        EngineLoop.Frame();
        // SceneController.Start hands each quest in its container its controller.
        contexts.quest.GetEntityWithQuestID(quest).AddQuestController(controller);
    }

    // The quest giver's machine starts the quest; its own machine enters "Talk" on the next frame.
    void StartQuest()
    {
        InventoryCommandTests.Enter(new QuestStartQuest { questID = new FsmObject { Value = quest } }, new GameObject("QuestGiver"));
        systems.Execute();
        EngineLoop.Frame();
    }

    [Fact]
    public void AStartedQuestRunsItsMachineAndOnCompletionPaysItsRewardsSetsTheNextQuestAndSaves()
    {
        SetUp();
        var heard = new List<AchievementID>();
        UnityEngine.Events.UnityAction<AchievementID> listener = heard.Add;
        AchievementSystem.checkAchievement.AddListener(listener);
        try
        {
            // Its machine stays off in the scene until the quest starts.
            Assert.Empty(contexts.gameState.spellsAttainedList.value);
            StartQuest();
            var entity = contexts.quest.GetEntityWithQuestID(quest);
            var state = contexts.gameState;
            Assert.True(entity.isQuestStarted);
            Assert.Same(quest, state.currentQuest.questID);
            Assert.Equal(new Vector3(1f, 2f, 0f), state.checkpoint.p1position);
            Assert.Equal("Talk", entity.questState.current);
            Assert.Same(rewardSpell, Assert.Single(state.spellsAttainedList.value).data);

            heard.Clear();
            questMachine.SetState("Done");
            Assert.Equal("Done", entity.questState.current);
            Assert.Equal(new[] { "Talk" }, entity.questState.history);
            systems.Execute();

            Assert.True(entity.isQuestCompleted);
            Assert.False(entity.isQuestStarted);
            Assert.False(questMachine.enabled);
            Assert.Null(state.currentQuest.questID);
            Assert.Same(nextQuest, state.nextQuest.questID);
            Assert.Equal((40, 30), (state.gold.value, state.experience.value));
            Assert.Same(rewardSpell, Assert.Single(state.spellsAttainedList.value).data);
            Assert.Equal(new[] { AchievementID.PawsTogether }, heard);
            var saved = state.savedGame.value;
            Assert.Equal((40, 30), (saved.gold, saved.exp));
            Assert.Same(nextQuest, saved.nextQuest);
            Assert.Null(saved.currentQuest);
            Assert.Single(saved.spellsAttained);
        }
        finally
        {
            AchievementSystem.checkAchievement.RemoveListener(listener);
            systems.TearDown();
        }
    }

    [Fact]
    public void AnAbandonedQuestTakesBackWhatItsMachineGaveAndCanBeStartedAgain()
    {
        SetUp();
        try
        {
            StartQuest();
            var state = contexts.gameState;
            Assert.Single(state.spellsAttainedList.value);

            InventoryCommandTests.Enter(new QuestAbandonCurrentQuest(), new GameObject("Menu"));
            systems.Execute();

            var entity = contexts.quest.GetEntityWithQuestID(quest);
            Assert.False(entity.isQuestStarted);
            Assert.False(entity.isQuestCompleted);
            Assert.Null(state.currentQuest.questID);
            Assert.Empty(state.spellsAttainedList.value);
            Assert.Null(entity.questState.current);
            Assert.False(questMachine.enabled);
            Assert.Empty(state.savedGame.value.spellsAttained);

            // Started again, the machine begins at its start state and teaches the spell once more.
            StartQuest();
            Assert.Equal("Talk", entity.questState.current);
            Assert.Empty(entity.questState.history);
            Assert.Single(state.spellsAttainedList.value);
        }
        finally
        {
            systems.TearDown();
        }
    }
}
