using System.Collections.Generic;
using UnityEngine;

namespace Gardaro.NativePlugins
{
    /// <summary>
    /// The native plugins' settings asset: the Steam achievements and each achievement's ID on
    /// every platform. Loaded from Resources; with no asset there, the settings are empty.
    /// </summary>
    public class NativePluginsSettings : ScriptableObject
    {
        private static NativePluginsSettings _instance;

        public GameServicesSettings GameServices = new GameServicesSettings();

        public static NativePluginsSettings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<NativePluginsSettings>(typeof(NativePluginsSettings).Name);
                    if (_instance == null)
                    {
                        _instance = CreateInstance<NativePluginsSettings>();
                    }
                }

                return _instance;
            }
        }
    }

    [System.Serializable]
    public class GameServicesSettings
    {
        /// <summary>
        /// In the order the achievement system indexes them.
        /// </summary>
        public List<SteamAchievement> SteamAchievements = new List<SteamAchievement>();
        public List<AchievementIDs> achievementIDs = new List<AchievementIDs>();
    }

    /// <summary>
    /// A Steam achievement by API name, with the stat that counts its progress, or null.
    /// </summary>
    [System.Serializable]
    public class SteamAchievement
    {
        public string APIName;
        public SteamProgressStat progressStat;
    }

    [System.Serializable]
    public class SteamProgressStat
    {
        public string APIName;
    }

    /// <summary>
    /// One achievement's ID on each platform, under the game's own ID for it.
    /// </summary>
    [System.Serializable]
    public class AchievementIDs
    {
        public string globalID;
        public List<PlatformAchievementID> platformIDs = new List<PlatformAchievementID>();
    }

    [System.Serializable]
    public class PlatformAchievementID
    {
        public Platform platform;
        public string achievementID;
    }
}
