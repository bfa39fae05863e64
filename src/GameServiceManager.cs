/*
 * Sets up Steamworks achievements from the native plugin settings and wraps Unity's Social API for
 * sign-in. Initialize builds one Achievement per configured Steam achievement and activates the
 * Steamworks platform with them, and the progress reporters then pass achievement ids straight to
 * that platform. GetAchievementID maps a game-wide achievement id to one platform's id using the
 * same settings asset. Authenticate and ShowAchievementsUI share the Social local user, and
 * ShowAchievementsUI signs in first when needed.
 */
using System;
using System.Collections.Generic;
using Gardaro.NativePlugins;
using Gardaro.Platforms.Steam;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GameServiceManager : SingletonMonoBehaviour<GameServiceManager>
{
    float cachedTimeScale;

    protected override void Initialize()
    {
        // Initialize Steamworks Platform
        List<SteamAchievement> steamAchievements = NativePluginsSettings.Instance.GameServices.SteamAchievements;
        // The array is filled in step with the settings list, so achievements[i] matches
        // steamAchievements[i]; entries with a progress stat also get an integer stat tracked by
        // that stat's API name.
        Achievement[] achievements = new Achievement[steamAchievements.Count];

        for(int i = 0; i < steamAchievements.Count; i++)
        {
            var steamAchievement = steamAchievements[i];

            if (steamAchievement.progressStat != null) {
                achievements[i] = new Achievement(steamAchievement.APIName, new IntProgressStat(steamAchievement.progressStat.APIName));
            }
            else {
                achievements[i] = new Achievement(steamAchievement.APIName);
            }
        }

        SteamworksPlatform.Activate(achievements);
    }

    /// <summary>
    /// Does nothing, and never calls callback, when the user is already authenticated, so callers
    /// waiting on the callback must check Social.localUser.authenticated first.
    /// </summary>
    public void Authenticate(Action<bool> callback = null)
    {
        // Authenticate user if not already authenticated
        if (!Social.localUser.authenticated)
        {
            // Authenticate user
            Social.localUser.Authenticate((bool success) =>
            {
                // The callback gets the raw result, so it runs on failure as well as on success.
                if (success)
                {
                    // Authentication successful
                    Debug.LogFormat("[GameServiceManager] player successfully authenticated. PlayerID={0} PlayerName={1}", GetTeamPlayerID(), Social.localUser.userName);
                }

                if(callback != null)
                {
                    callback(success);
                }
            });
        }
    }

    public void ShowAchievementsUI()
    {
        // Authenticate user if not already authenticated
        if (Social.localUser.authenticated)
        {
            DoShowAchievementsUI();
        }
        else
        {
            // A failed sign-in skips showing the UI without any message.
            Authenticate((bool success) =>
            {
                if (success)
                {
                    DoShowAchievementsUI();
                }
            });
        }
    }

    public void ReportProgress(string achievementGID, float progress, Action<bool> callback)
    {

    }

    public string GetTeamPlayerID()
    {
        return Social.localUser.id;
    }

    /// <summary>
    /// Scans entries in order and returns the first id for the platform; an entry with a matching
    /// global id but no id for that platform falls through to later entries, and null means nothing
    /// matched.
    /// </summary>
    public static string GetAchievementID(string globalID, Platform platform)
    {
        foreach(var achievementID in NativePluginsSettings.Instance.GameServices.achievementIDs)
        {
            if (achievementID.globalID.Equals(globalID))
            {
                foreach(var id in achievementID.platformIDs)
                {
                    if(id.platform == platform)
                    {
                        return id.achievementID;
                    }
                }
            }
        }
        return null;
    }

    public void ReportIntProgress(string achievementID, int progress)
    {
        SteamworksPlatform.ReportIntProgress(achievementID, progress);
    }

    public void ReportFloatProgress(string achievementID, float progress)
    {
        SteamworksPlatform.ReportProgress(achievementID, progress);
    }

    void DoShowAchievementsUI()
    {
    }

    void OnAchievementViewDismissed()
    {
        Debug.Log("OnAchievementViewDismissed");
        Time.timeScale = cachedTimeScale;
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
    }
}
