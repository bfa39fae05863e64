using System.Collections.Generic;
using System.Reflection;
using CQ2.Scripting.PlayMakerActions;
using Gardaro.Platforms.Steam;
using HutongGames.PlayMaker;
using Xunit;

public class AchievementServiceTests
{
    /// <summary>What the Steam service has been told (the stand-in keeps it).</summary>
    static T Reported<T>(string field)
    {
        return (T)typeof(SteamworksPlatform).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    [Fact]
    public void TheFirstQuestsRewardAndTheFinalQuestReachSteamUnderTheSettingsNamesWithKinghoodCappedAtLevel99()
    {
        using var game = new GameFixture();
        game.FirstQuest.exp = 2000000;
        // The first quest's machine completes it, then the final quest.
        game.SceneObjects.Add(scene => GameFixture.Graph(game.FirstQuestMachine,
            GameFixture.State("Done", new FsmStateAction[] { new QuestCompleteQuest { questID = new FsmObject { Value = game.FirstQuest }, dontShowQuestComplete = true } }, "FINISHED>Final"),
            GameFixture.State("Final", new FsmStateAction[] { new QuestCompleteFinalQuest { achievementID = AchievementID.PawsTogether } })));
        Reported<HashSet<string>>("unlocked").Clear();
        game.Start();
        BootFixture.Frame();

        // Two million exp is level 100; Kinghood's progress stops at 99.
        Assert.Equal(100, Contexts.sharedInstance.gameState.level.value);
        var progress = Reported<Dictionary<string, int>>("intProgress");
        Assert.Equal(99, progress["ACH_Kinghood"]);
        // The final quest counts on top of the main quests done.
        Assert.Equal(2, progress["ACH_PawsTogether"]);
        Assert.Equal(new[] { "ACH_CatventureBegins" }, Reported<HashSet<string>>("unlocked"));
        Assert.Empty(BootFixture.Exceptions);
    }
}
