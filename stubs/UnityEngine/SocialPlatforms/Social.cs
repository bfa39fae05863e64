// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Unity engine): the platform's sign-in
// and achievements service. No service is reached: the local user is not signed in, signing in fails,
// and achievement calls fail with nothing loaded.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }

    sealed class SignedOutUser : ILocalUser
    {
        public string userName => "Uninitialized";
        public string id => "0";
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public void Authenticate(Action<bool, string> callback) { callback?.Invoke(false, "Not signed in: no social platform"); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        public static ILocalUser localUser { get; } = new SignedOutUser();

        public static void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public static void ShowAchievementsUI() { }
    }
}
