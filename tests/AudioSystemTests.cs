using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using Gardaro.Framework.FileSystem;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>The overworld's music, ambience and effects as the game plays them, at the saved sliders' volumes.</summary>
public class AudioSystemTests
{
    static SoundData Sound(string name, float volume = 1f)
    {
        var data = BootFixture.Asset<SoundData>(name);
        data.list = new[] { new SoundDataItem { clip = new AudioClip { name = name, length = 10f }, volume = volume } };
        return data;
    }

    [Fact]
    public void HeroesWakingInTheForestHearItsTrackAndTheMapSoundsAnEffectAtTheSavedVolumes()
    {
        using var game = new GameFixture();
        // The sliders as an earlier run saved them.
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        fileSystem.Serialize(Constants.Paths.SavedSettings, new SavedSettings { bgmVolume = 0.5f, sfxVolume = 0.25f });
        game.Config.sounds.environmentSpecificOverworld = Sound("placeholder");
        game.Config.sounds.mainOverworld = Sound("forest", 0.8f);
        game.Config.sounds.overworldAmbience = Sound("birds");
        InventoryConfig.Instance.inventoryOpenedSFX = Sound("open", 0.6f);
        // The first quest's machine starts with its theme (FXPlayBGM, priority 10); a second later
        // it stops the theme and plays it again.
        SoundData theme = Sound("theme");
        game.SceneObjects.Add(scene => GameFixture.Graph(game.FirstQuestMachine,
            GameFixture.State("Start", new FsmStateAction[] { new FXPlayBGM { bgm = theme } }, "FINISHED>Wait"),
            GameFixture.State("Wait", new FsmStateAction[] { new TimeWaitForSeconds { time = 1f, removePlayerControl = false } }, "FINISHED>Again"),
            GameFixture.State("Again", new FsmStateAction[] { new FXStopBGM { fadeDuration = 0.5f }, new FXPlayBGM { bgm = theme } })));
        // The spawn points in the forest, south of the overworld's middle.
        game.SceneObjects.Add(root =>
        {
            game.MainOverworld.p1SpawnPoint.position = new Vector3(35f, -5f, 0f);
            game.MainOverworld.p2SpawnPoint.position = new Vector3(34f, -5f, 0f);
        });
        game.Start();
        AudioSource[] sources = Object.FindObjectsOfType<AudioSource>().Where(s => s.gameObject.name == "AudioSystem").ToArray();
        AudioSource music = sources[0], ambience = sources[1];

        // The overworld's placeholder plays the forest track: its own 0.8 at the music slider's half.
        Assert.Equal(CQ2.Environment.Forest, Contexts.sharedInstance.gameState.environment.value);
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("forest", music.clip.name);
        Assert.Equal(0.4f, music.volume, 3);
        Assert.Equal("birds", ambience.clip.name);
        Assert.Equal(0.25f, ambience.volume, 3);

        // The quest's theme outranks it: the forest track fades out over half a second, then the theme plays.
        GameFixture.Frames(20);
        Assert.Equal("forest", music.clip.name);
        GameFixture.Frames(20);
        Assert.Equal("theme", music.clip.name);
        Assert.Equal(0.5f, music.volume, 3);

        // Stopped and asked for again before its fade-out ends, the theme plays on.
        GameFixture.Frames(60);
        Assert.True(music.isPlaying);
        Assert.Equal("theme", music.clip.name);

        // Opening the map sounds on a pooled source at the effects slider's quarter.
        GameFixture.Press(PlayerAction.Map);
        AudioSource effect = sources.Single(s => s.clip != null && s.clip.name == "open");
        Assert.True(effect.isPlaying);
        Assert.Equal(0.15f, effect.volume, 3);
        Assert.Empty(BootFixture.Exceptions);
    }
}
