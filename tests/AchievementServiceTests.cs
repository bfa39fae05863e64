using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using Gardaro.NativePlugins;
using Gardaro.Platforms.Steam;
using UnityEngine;
using Xunit;

public class AchievementServiceTests
{
    static T Reported<T>(string field)
    {
        return (T)typeof(SteamworksPlatform).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    /// <summary>
    /// A fresh game with the achievement system started, its settings listing nine Steam
    /// achievements named ACH_TEST_0 to 8; returns what puts the settings back.
    /// </summary>
    static System.Action StartAchievements(out Contexts contexts, out AchievementSystem achievements)
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        contexts = Contexts.sharedInstance;
        // The part of InitializeGameStateSystem's fresh game that the achievement system reads.
        contexts.gameState.SetLevel(1);
        contexts.gameState.SetSpellsAttainedList(new List<SpellAttained>());
        contexts.gameState.SetEquipmentList(new List<Equipment>());
        contexts.gameState.SetDungeonsCleared(0);
        contexts.gameState.SetRoyalArtsFlags(RoyalArtsFlags.None);

        // The settings asset lists the Steam achievements in the order the system indexes them.
        var steamAchievements = NativePluginsSettings.Instance.GameServices.SteamAchievements;
        var previous = new List<SteamAchievement>(steamAchievements);
        steamAchievements.Clear();
        for (int i = 0; i < 9; i++)
        {
            steamAchievements.Add(new SteamAchievement { APIName = "ACH_TEST_" + i });
        }

        // What Bootstrap.StartGameSystems and StopGameSystems do for achievements.
        var started = new AchievementSystem();
        started.Initialize();
        achievements = started;
        return () =>
        {
            started.TearDown();
            steamAchievements.Clear();
            steamAchievements.AddRange(previous);
        };
    }

    [Fact]
    public void ChecksRaisedAfterStartGameSystemsReachTheSteamServiceUnderTheSlotsApiNames()
    {
        var stop = StartAchievements(out var contexts, out var achievements);
        try
        {
            contexts.gameState.ReplaceLevel(120);
            AchievementSystem.checkAchievement.Invoke(AchievementID.Kinghood);
            AchievementSystem.checkAchievement.Invoke(AchievementID.CatventureBegins);

            // Kinghood's progress is capped at level 99; the one-shot is unlocked outright.
            Assert.Equal(99, Reported<Dictionary<string, int>>("intProgress")["ACH_TEST_0"]);
            Assert.Contains("ACH_TEST_7", Reported<HashSet<string>>("unlocked"));
            Assert.DoesNotContain("ACH_TEST_6", Reported<HashSet<string>>("unlocked"));

            // After TearDown a raise reaches no one.
            achievements.TearDown();
            AchievementSystem.checkAchievement.Invoke(AchievementID.TheLupusEmpire);
            Assert.DoesNotContain("ACH_TEST_6", Reported<HashSet<string>>("unlocked"));
        }
        finally
        {
            stop();
        }
    }

    [Fact]
    public void TheFinalQuestsActionCountsTheFinalQuestOnTopOfTheMainQuestsForPawsTogether()
    {
        var stop = StartAchievements(out var contexts, out _);
        try
        {
            // Twenty main quests done: the final quest makes the 21 the achievement asks for.
            for (int i = 0; i < 20; i++)
            {
                var quest = contexts.quest.CreateEntity();
                quest.AddQuestID(ScriptableObject.CreateInstance<QuestID>());
                quest.isMainQuest = true;
                quest.isQuestCompleted = true;
            }

            var owner = new GameObject("FinalQuest");
            owner.SetActive(false);
            var action = new QuestCompleteFinalQuest { achievementID = AchievementID.PawsTogether };
            action.Init(new HutongGames.PlayMaker.FsmState(owner.AddComponent<PlayMakerFSM>().Fsm, "End", new[] { action }));
            action.OnEnter();

            Assert.True(contexts.quest.isFinalQuestCompleted);
            Assert.Equal(21, Reported<Dictionary<string, int>>("intProgress")["ACH_TEST_3"]);
        }
        finally
        {
            stop();
        }
    }
}
