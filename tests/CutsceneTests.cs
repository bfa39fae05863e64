/*
 * Builds a Prologue scene holding the prologue cutscene, tied to the title scene and a 90-second
 * tune, boots into it and sends the two events its clip would send: the music must fade over some
 * frames and stop, and the cutscene's end must bring up the title.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests
{
    [Fact]
    public void TheProloguesClipEventsFadeItsMusicOutAndChangeToTheTitle()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        GameObject clip = null;
        // The root stays inactive while its fields are set, so the components wake with them
        // already in place.
        boot.SceneContent["Prologue"] = () =>
        {
            var root = BootFixture.Child(null, "Prologue");
            root.SetActive(false);
            var cutscene = root.AddComponent<PrologueCutscene>();
            BootFixture.Set(cutscene, "titleSceneData", BootFixture.Scene("Title"));
            BootFixture.Set(cutscene, "titleTransitionData", boot.Transition);
            var tune = BootFixture.Asset<CatQuest.Data.SoundData>("PrologueMusic");
            tune.list = new[] { new CatQuest.Data.SoundDataItem { clip = new AudioClip { length = 90f } } };
            BootFixture.Set(cutscene, "bgm", tune);
            clip = BootFixture.Get<CutsceneAnimationEventHandler>(BootFixture.Wired(cutscene), "cutsceneAnimationEventHandler").gameObject;
            root.SetActive(true);
        };
        boot.BootstrapObject(true, BootFixture.Scene("Prologue")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Prologue")));
        AudioSource music = GameObject.Find("AudioSystem").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        // The clip's events: the music's end (a half-second fade), then the cutscene's end.
        EngineLoop.Send(clip, "AnimationEvent_StopBGM");
        GameFixture.Frames(20);
        Assert.True(music.isPlaying);
        // Twenty frames after the event the music still plays at a volume partway down, so it
        // fades rather than stopping at once.
        Assert.InRange(music.volume, 0.1f, 0.9f);
        Assert.True(BootFixture.RunUntil(() => !music.isPlaying, 20));
        EngineLoop.Send(clip, "AnimationEvent_OnCutsceneEnd");

        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        Assert.Empty(BootFixture.Exceptions);
    }
}
