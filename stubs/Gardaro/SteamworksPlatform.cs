// Stands in for Gardaro.Platforms.Steam, the Steam achievement service. It keeps the achievements
// it is activated with and what is reported to it, and does nothing more: nothing reaches Steam.
using System.Collections.Generic;

namespace Gardaro.Platforms.Steam
{
    /// <summary>
    /// An achievement by its Steam API name, with the stat that counts its progress if it has one.
    /// </summary>
    public class Achievement
    {
        public readonly string APIName;
        public readonly IntProgressStat ProgressStat;

        public Achievement(string apiName)
        {
            APIName = apiName;
        }

        public Achievement(string apiName, IntProgressStat progressStat)
        {
            APIName = apiName;
            ProgressStat = progressStat;
        }
    }

    /// <summary>
    /// An integer Steam stat, by its API name.
    /// </summary>
    public class IntProgressStat
    {
        public readonly string APIName;

        public IntProgressStat(string apiName)
        {
            APIName = apiName;
        }
    }

    public static class SteamworksPlatform
    {
        private static Achievement[] achievements = new Achievement[0];
        private static readonly HashSet<string> unlocked = new HashSet<string>();
        private static readonly Dictionary<string, int> intProgress = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

        public static void Activate(Achievement[] achievements)
        {
            SteamworksPlatform.achievements = achievements;
        }

        public static void UnlockAchievement(string apiName)
        {
            unlocked.Add(apiName);
        }

        public static void ReportIntProgress(string apiName, int value)
        {
            intProgress[apiName] = value;
        }

        public static void ReportProgress(string id, float value)
        {
            progress[id] = value;
        }
    }
}
