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

    [Fact]
    public void TheIntroSkipsOnASecondPressOnceTheHintHasFadedIn()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.sounds = new GameConfigData.Sounds { skip = ScriptableObject.CreateInstance<SoundData>() };
        contexts.config.SetGameConfig(config);
        contexts.input.SetInputSystemType(InputSystemType.Touch);
        contexts.framework.SetSceneTransition(0f);
        var transitionEvents = new TransitionEnterEndedEventSystem(contexts);

        var intro = new GameObject("Intro");
        intro.SetActive(false);
        var cutscene = intro.AddComponent<IntroCutscene>();
        var overworld = ScriptableObject.CreateInstance<SceneData>();
        var touchHint = new GameObject("TouchHint").AddComponent<CanvasGroup>();
        Set(cutscene, "bgm", ScriptableObject.CreateInstance<SoundData>());
        Set(cutscene, "overworldSceneData", overworld);
        Set(cutscene, "cutsceneAnimationEventHandler", intro.AddComponent<CutsceneAnimationEventHandler>());
        Set(cutscene, "consoleSkipHint", new GameObject("ConsoleHint").AddComponent<CanvasGroup>());
        Set(cutscene, "touchSkipHint", touchHint);
        intro.SetActive(true);

        void Press()
        {
            EngineLoop.SetMouseButton(0, true);
            EngineLoop.Frame(0.1f);
            EngineLoop.SetMouseButton(0, false);
            EngineLoop.Frame(0.1f);
        }

        // Presses during the scene's fade-in are not taken.
        Press();
        Assert.Equal(0f, touchHint.alpha);
        contexts.framework.sceneTransitionEntity.isTransitionEnterEnded = true;
        transitionEvents.Execute();

        // The first press only shows the hint.
        Press();
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Frame(0.1f);
        }
        Assert.Equal(1f, touchHint.alpha);
        Assert.Empty(contexts.framework.GetEntities(FrameworkMatcher.SceneCommand));

        Press();
        var change = contexts.framework.GetEntities(FrameworkMatcher.SceneCommand).Single().sceneCommand;
        Assert.Equal((SceneCommand.Change, overworld), (change.sceneCommand, change.sceneData));
        Assert.Single(contexts.audio.GetEntities(AudioMatcher.AllOf(AudioMatcher.BGM, AudioMatcher.StopCommand)));
    }
}
