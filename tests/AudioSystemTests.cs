using System.Linq;
using CatQuest.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The audio job as the framework systems run it: audio entities made by the context helpers are
/// played by AudioSystem on its BGM source and its pooled SFX sources, at the sliders' volumes.
/// </summary>
public class AudioSystemTests
{
    static SoundData Sound(string name, float volume = 1f)
    {
        var data = ScriptableObject.CreateInstance<SoundData>();
        data.name = name;
        data.list = new[] { new SoundDataItem { clip = new AudioClip { name = name, length = 10f }, volume = volume } };
        return data;
    }

    [Fact]
    public void TheOverworldTrackFollowsTheEnvironmentPriorityAndTheSlidersThenStops()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.sounds = new GameConfigData.Sounds
        {
            environmentSpecificOverworld = Sound("placeholder"),
            mainOverworld = Sound("forest"),
            mainOverworldDesert = Sound("desert", 0.8f)
        };
        contexts.config.SetGameConfig(config);
        contexts.gameState.SetEnvironment(CQ2.Environment.Desert);
        contexts.audio.ReplaceBGMVolume(0.5f);
        contexts.audio.ReplaceSFXVolume(0.25f);

        var system = new AudioSystem(contexts);
        system.Initialize();
        var sources = Object.FindObjectsOfType<AudioSource>().Where(s => s.gameObject.name == "AudioSystem").ToArray();
        AudioSource bgm = sources[0];

        // The placeholder plays the desert track, its own volume scaled by the BGM slider.
        contexts.audio.CreateBGM(config.sounds.environmentSpecificOverworld);
        Assert.True(bgm.isPlaying);
        Assert.Equal("desert", bgm.clip.name);
        Assert.Equal(0.4f, bgm.volume, 3);
        Assert.True(bgm.loop);
        contexts.audio.ReplaceBGMVolume(1f);
        Assert.Equal(0.8f, bgm.volume, 3);

        // A lower priority is dropped; a higher one fades the current track out, then plays.
        contexts.audio.CreateBGM(Sound("low"), -1);
        Assert.Equal("desert", bgm.clip.name);
        contexts.audio.CreateBGM(Sound("boss"), 2);
        Assert.Equal("desert", bgm.clip.name);
        EngineLoop.Run(60);
        Assert.Equal("boss", bgm.clip.name);
        Assert.Equal(1f, bgm.volume, 3);
        contexts.audio.CreateBGM(Sound("desert-again"), 1);
        EngineLoop.Run(60);
        Assert.Equal("boss", bgm.clip.name);

        // An effect takes a free pooled source at the SFX slider's volume.
        contexts.audio.CreateSFX(Sound("hit"));
        AudioSource sfx = sources.Single(s => s.clip != null && s.clip.name == "hit");
        Assert.True(sfx.isPlaying);
        Assert.Equal(0.25f, sfx.volume, 3);

        contexts.audio.StopBGM();
        EngineLoop.Run(60);
        Assert.False(bgm.isPlaying);
        Assert.Empty(contexts.audio.GetEntities(AudioMatcher.Sound));
    }
}
