using System.Collections.Generic;
using System.Reflection;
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

    [Fact]
    public void ChecksRaisedAfterStartGameSystemsReachTheSteamServiceUnderTheSlotsApiNames()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        // The part of InitializeGameStateSystem's fresh game that the achievement system reads.
        contexts.gameState.SetLevel(1);
        contexts.gameState.SetSpellsAttainedList(new List<SpellAttained>());
        contexts.gameState.SetEquipmentList(new List<Equipment>());
        contexts.gameState.SetDungeonsCleared(0);
        contexts.gameState.SetRoyalArtsFlags(RoyalArtsFlags.None);

        // The settings asset lists the nine Steam achievements in the order the system indexes them.
        var steamAchievements = NativePluginsSettings.Instance.GameServices.SteamAchievements;
        var previous = new List<SteamAchievement>(steamAchievements);
        steamAchievements.Clear();
        for (int i = 0; i < 9; i++)
        {
            steamAchievements.Add(new SteamAchievement { APIName = "ACH_TEST_" + i });
        }

        // What Bootstrap.StartGameSystems and StopGameSystems do for achievements.
        var achievements = new AchievementSystem();
        achievements.Initialize();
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
            achievements.TearDown();
            steamAchievements.Clear();
            steamAchievements.AddRange(previous);
        }
    }
}
