/*
 * Covers two demo builds: an overworld whose DemoScript waits for the first quest, which here
 * completes as it starts, and must stop the player and later show the DemoEnd scene; and a kiosk
 * title that, after three idle seconds, plays a video in place of its music and goes back to its
 * music and menu input on any input.
 */
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class DemoBuildTests
{
    [Fact]
    public void CompletingTheDemosQuestStopsThePlayerThenChangesToTheDemoEndSceneTwoSecondsLater()
    {
        using var game = new GameFixture();
        // The demo's overworld: its script waits for the first quest, which completes as it starts.
        game.SceneObjects.Add(scene =>
        {
            var script = BootFixture.Child(scene, "DemoScript").AddComponent<DemoScript>();
            BootFixture.Set(script, "targetQuestId", game.FirstQuest);
            BootFixture.Set(script, "demoEndSceneData", BootFixture.Scene("DemoEnd"));
            BootFixture.Set(script, "sceneTransitionData", game.Boot.Transition);
        });
        // The first quest's start state completes that same quest, so the script's target is met
        // as soon as the overworld wakes.
        game.FirstQuestStartsWith(new QuestCompleteQuest { questID = new FsmObject { Value = game.FirstQuest }, dontShowQuestComplete = new FsmBool { Value = true } });
        game.Start();

        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.quest.GetEntityWithQuestID(game.FirstQuest).isQuestCompleted, 10));
        // One frame after completion the player's input is already cut off.
        BootFixture.Frame();
        Assert.Equal(InputState.None, Contexts.sharedInstance.input.inputState.value);
        // A hundred frames on, the scene change has still not begun its exit: the switch to
        // DemoEnd waits out its delay.
        GameFixture.Frames(100);
        Assert.False(Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("DemoEnd")));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void TheKioskTitlePlaysItsVideoAfterIdlingAndReturnsToTheTitleOnAnyInput()
    {
        using var boot = new BootFixture();
        VideoPlayer video = null;
        boot.SceneContent["DemoTitle"] = () =>
        {
            var root = BootFixture.Child(null, "DemoTitle");
            root.SetActive(false);
            var title = root.AddComponent<DemoTitleScene>();
            var tune = BootFixture.Asset<SoundData>("TitleMusic");
            tune.list = new[] { new SoundDataItem { clip = new AudioClip { length = 90f } } };
            BootFixture.Set(title, "titleBGM", tune);
            BootFixture.Set(title, "enableAttractMode", true);
            BootFixture.Set(title, "timeToEnterAttractMode", 3f);
            video = BootFixture.Get<VideoPlayer>(BootFixture.Wired(title), "videoPlayer");
            root.SetActive(true);
        };
        boot.BootstrapObject(true, BootFixture.Scene("DemoTitle")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("DemoTitle")));
        AudioSource music = GameObject.Find("AudioSystem").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        // Three seconds with no input.
        Assert.True(BootFixture.RunUntil(() => video.isPlaying, 200));
        // The video starts no earlier than the three idle seconds set above.
        Assert.InRange(Time.unscaledTime, 3f, 5f);
        Assert.True(BootFixture.RunUntil(() => !music.isPlaying, 60));
        Assert.Equal(InputState.None, Contexts.sharedInstance.input.inputState.value);

        // One frame of stick movement, released at once, counts as input and stops the video
        // within that frame.
        EngineLoop.SetAxis("Horizontal", 1f);
        BootFixture.Frame();
        EngineLoop.SetAxis("Horizontal", 0f);
        Assert.False(video.isPlaying);
        Assert.True(BootFixture.RunUntil(() => music.isPlaying && Contexts.sharedInstance.input.inputState.value == InputState.UI, 60));
        Assert.Empty(BootFixture.Exceptions);
    }
}
