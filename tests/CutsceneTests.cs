using System.Linq;
using System.Reflection;
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void TheProloguesClipEventsFadeItsMusicOutAndChangeToTheTitleOnce()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        // The scene change that loaded the cutscene is still fading in.
        contexts.framework.SetSceneTransition(0f);

        // The prologue scene: the controller, and the animated object whose clip raises the events.
        var prologue = new GameObject("Prologue");
        prologue.SetActive(false);
        var cutscene = prologue.AddComponent<PrologueCutscene>();
        var animated = new GameObject("Animation");
        var events = animated.AddComponent<CutsceneAnimationEventHandler>();
        var title = ScriptableObject.CreateInstance<SceneData>();
        Set(cutscene, "bgm", ScriptableObject.CreateInstance<SoundData>());
        Set(cutscene, "titleSceneData", title);
        Set(cutscene, "cutsceneAnimationEventHandler", events);
        prologue.SetActive(true);

        Assert.Single(contexts.audio.GetEntities(AudioMatcher.BGM));
        EngineLoop.Send(animated, "AnimationEvent_StopBGM");
        var stop = contexts.audio.GetEntities(AudioMatcher.AllOf(AudioMatcher.BGM, AudioMatcher.StopCommand)).Single();
        Assert.Equal(0.5f, stop.fadeDuration.value);

        EngineLoop.Send(animated, "AnimationEvent_OnCutsceneEnd");
        EngineLoop.Send(animated, "AnimationEvent_OnCutsceneEnd");
        var change = contexts.framework.GetEntities(FrameworkMatcher.SceneCommand).Single().sceneCommand;
        Assert.Equal((SceneCommand.Change, title), (change.sceneCommand, change.sceneData));
    }
}
