using System.Linq;
using System.Reflection;
using CatQuest.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class DemoBuildTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void CompletingTheDemosQuestStopsThePlayerThenChangesToTheDemoEndSceneTwoSecondsLater()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var targetQuest = ScriptableObject.CreateInstance<QuestID>();
        var questEntity = contexts.quest.CreateEntity();
        questEntity.AddQuestID(targetQuest);
        var questEvents = new QuestEventSystems(contexts);

        // The demo scene's script, as the scene holds it.
        var demo = new GameObject("Demo");
        demo.SetActive(false);
        var script = demo.AddComponent<DemoScript>();
        var demoEnd = ScriptableObject.CreateInstance<SceneData>();
        Set(script, "targetQuestId", targetQuest);
        Set(script, "demoEndSceneData", demoEnd);
        demo.SetActive(true);
        EngineLoop.Frame();

        // What the quest logic does when the quest completes; the event systems tell the listeners.
        questEntity.isQuestCompleted = true;
        questEvents.Execute();

        Assert.Equal(InputState.None, contexts.input.GetEntities(InputMatcher.InputStateCommand).Single().inputStateCommand.state);
        Assert.Equal(PauseFlags.Half, contexts.gameState.GetEntities(GameStateMatcher.PauseCommand).Single().pauseCommand.flags);
        Assert.Empty(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));

        for (int i = 0; i < 7; i++)
        {
            EngineLoop.Frame(0.25f);
        }
        Assert.Empty(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));

        EngineLoop.Frame(0.25f);
        EngineLoop.Frame(0.25f);
        var change = contexts.framework.GetEntities(FrameworkMatcher.SceneCommand).Single().sceneCommand;
        Assert.Equal((SceneCommand.Change, demoEnd), (change.sceneCommand, change.sceneData));
        Assert.Single(contexts.audio.GetEntities(AudioMatcher.AllOf(AudioMatcher.BGM, AudioMatcher.StopCommand)));
    }

    [Fact]
    public void TheKioskTitlePlaysItsVideoAfterIdlingAndReturnsToTheTitleOnAnyInput()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var title = new GameObject("DemoTitle");
        title.SetActive(false);
        var scene = title.AddComponent<DemoTitleScene>();
        var video = title.AddComponent<VideoPlayer>();
        var menu = new GameObject("Menu").AddComponent<DemoMenuViewController>();
        Set(menu, "onePlayer", new GameObject("1P").AddComponent<TitleSceneMenuItemView>());
        Set(menu, "twoPlayer", new GameObject("2P").AddComponent<TitleSceneMenuItemView>());
        Set(scene, "titleBGM", ScriptableObject.CreateInstance<SoundData>());
        Set(scene, "touchPanel", title.AddComponent<Image>());
        Set(scene, "animator", title.AddComponent<Animator>());
        Set(scene, "demoMenu", menu);
        Set(scene, "videoPlayer", video);
        Set(scene, "enableAttractMode", true);
        Set(scene, "timeToEnterAttractMode", 3f);
        title.SetActive(true);

        InputState[] InputStates() => contexts.input.GetEntities(InputMatcher.InputStateCommand).Select(e => e.inputStateCommand.state).OrderBy(x => x).ToArray();
        InputState[] Sorted(params InputState[] states) => states.OrderBy(x => x).ToArray();
        int Tunes() => contexts.audio.GetEntities(AudioMatcher.AllOf(AudioMatcher.BGM, AudioMatcher.Sound)).Count(e => !e.isStopCommand);
        Assert.Equal(1, Tunes());

        for (int i = 0; i < 6; i++)
        {
            EngineLoop.Frame(0.5f);
        }
        Assert.False(video.isPlaying);
        EngineLoop.Frame(0.5f);
        Assert.True(video.isPlaying);
        Assert.Equal(Sorted(InputState.UI, InputState.None), InputStates());
        Assert.Single(contexts.audio.GetEntities(AudioMatcher.AllOf(AudioMatcher.BGM, AudioMatcher.StopCommand)));

        EngineLoop.SetAxis("Horizontal", 1f);
        EngineLoop.Frame(0.5f);
        Assert.False(video.isPlaying);
        Assert.Equal(Sorted(InputState.UI, InputState.None, InputState.UI), InputStates());
        Assert.Equal(2, Tunes());
    }
}
