using System;
using System.IO;
using Gardaro.Framework.FileSystem;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    // What Bootstrap sets up on a desktop, then the framework's start that loads the settings.
    static SavedSettings Boot()
    {
        Contexts.sharedInstance = null;
        var contexts = Contexts.sharedInstance;
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        new RegisterFileSystemServiceSystem(contexts, fileSystem).Initialize();
        contexts.config.SetDefaultInputSystemType(InputSystemType.Console);
        new InitializeFrameworkSystem(contexts).Initialize();
        return contexts.framework.savedSettings.value;
    }

    [Fact]
    public void OptionsChangedInTheSettingsMenuAreSavedAndComeBackAtTheNextStart()
    {
        EngineLoop.Reset();
        var previousHome = Environment.GetEnvironmentVariable("HOME");
        Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "SettingsTests-" + Guid.NewGuid().ToString("N")));
        try
        {
            // A first start: defaults, full volume and rumble on.
            var settings = Boot();
            Assert.Equal((1f, 1f, true), (settings.bgmVolume, settings.sfxVolume, settings.rumble));

            // The menu's sliders and toggles: volumes into the audio context, rumble, window mode
            // and resolution into the settings; Apply Changes saves with the window values and
            // applies them.
            var audio = Contexts.sharedInstance.audio;
            audio.ReplaceBGMVolume(0.25f);
            audio.ReplaceSFXVolume(0.5f);
            settings.rumble = false;
            settings.isFullScreen = false;
            settings.resolutionWidth = 1280;
            settings.resolutionHeight = 720;
            settings.Save(saveWindowSettings: true);
            settings.ApplySettings();
            Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.True(PlayerPrefs.HasKey("Screenmanager Resolution Width"));
            Assert.True(PlayerPrefs.HasKey("Screenmanager Is Fullscreen mode"));

            settings = Boot();
            Assert.Equal((0.25f, 0.5f, false), (settings.bgmVolume, settings.sfxVolume, settings.rumble));
            Assert.Equal((1280, 720, false), (settings.resolutionWidth, settings.resolutionHeight, settings.isFullScreen));
            Assert.Equal((int)InputSystemType.Console, settings.inputSystemType);
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", previousHome);
        }
    }
}
