/*
 * Player settings record stored through the framework file system service at
 * Constants.Paths.SavedSettings. The constructor seeds defaults from the current screen, full
 * volumes, console input, rumble on and a fresh install GUID. Save first refreshes the volumes,
 * language, input type and last save path from the live contexts, then serializes, and can also
 * copy the window settings into PlayerPrefs. Load and HasSavedSettings use the same path, and
 * ApplySettings pushes the stored resolution to the screen.
 */
using System;
using System.Collections.Generic;
using Gardaro.Framework.FileSystem;
using UnityEngine;

[System.Serializable]
public class SavedSettings
{
	public bool isFullScreen;
	public int resolutionWidth;
	public int resolutionHeight;
	public float bgmVolume;
	public float sfxVolume;
	public string language;
	public int inputSystemType;
	/// <summary>
	/// Save still fills this field when a saved game exists.
	/// </summary>
	[Obsolete]
	public string lastUsedSavedGamePath;
	public bool rumble;
	/// <summary>
	/// Each constructor call makes a new GUID; Save writes whatever value the field holds.
	/// </summary>
	public System.Guid installGUID;

	public SavedSettings()
	{
		isFullScreen = Screen.fullScreen;
		resolutionWidth = Screen.currentResolution.width;
		resolutionHeight = Screen.currentResolution.height;
		sfxVolume = 1.0f;
		bgmVolume = 1.0f;
		language = GetDefaultLanguage();
		inputSystemType = (int)InputSystemType.Console;
		lastUsedSavedGamePath = string.Empty;
		installGUID = System.Guid.NewGuid();
		rumble = true;
	}

	/// <summary>
	/// Resolution and fullscreen are not refreshed here, so callers must set those fields before
	/// saving if they changed.
	/// </summary>
	public void Save(bool saveWindowSettings = false)
	{
		Debug.Log("[GA_DEBUG]:SavedSettings.Save() called.");

		bgmVolume = Contexts.sharedInstance.audio.bGMVolume.value;
		sfxVolume = Contexts.sharedInstance.audio.sFXVolume.value;
		language = I2.Loc.LocalizationManager.CurrentLanguage;
		inputSystemType = (int)Contexts.sharedInstance.config.defaultInputSystemType.value;

		// Without a saved game, the previous path is kept, not cleared.
		if(Contexts.sharedInstance.gameState.hasSavedGame)
		{
			lastUsedSavedGamePath = Contexts.sharedInstance.gameState.savedGame.value.path;
		}

		var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;

		// Written after the live values are copied, so the file reflects the current audio,
		// language and input state.
		fileSystem.Serialize(Constants.Paths.SavedSettings, this);

		// PlayerPrefs are written only on request, after the file, from the fields as they stand.
		if(saveWindowSettings)
		{
			PlayerPrefs.SetInt("Screenmanager Resolution Width", resolutionWidth);
			PlayerPrefs.SetInt("Screenmanager Resolution Height", resolutionHeight);
			PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", isFullScreen ? 1 : 0);
		}
	}

	public static bool HasSavedSettings()
	{
		var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
		return fileSystem.Exists(Constants.Paths.SavedSettings);
	}

	/// <summary>
	/// Reads the path unconditionally; callers can check HasSavedSettings first.
	/// </summary>
	public static SavedSettings Load()
	{
		Debug.Log("[GA_DEBUG]:SavedSettings.Load() called.");
		var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
		var savedSettings = fileSystem.Deserialize<SavedSettings>(Constants.Paths.SavedSettings);

		return savedSettings;
	}

	public void ApplySettings()
	{
		Debug.LogFormat("ApplySettings SetResolution {0}x{1} Fullscreen {2}", resolutionWidth, resolutionHeight, isFullScreen);
		// Uses the stored fields, so call it after Load or after setting them.
		Screen.SetResolution(resolutionWidth, resolutionHeight, isFullScreen);
	}

	private string GetDefaultLanguage()
	{
		language = Constants.Languages.English;

		List<string> allLanguages = I2.Loc.LocalizationManager.GetAllLanguages(true);
		language = null;

		Debug.Log("[GA_DEBUG]:SavedSettings.GetDefaultLanguage() returns " + language);
		return language;
	}
}
