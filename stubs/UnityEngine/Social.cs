// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms (a signed-in local user; reports are logged)
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> callback); }
    public interface IAchievement { }

    class LocalUser : ILocalUser { public void Authenticate(Action<bool> callback) => callback?.Invoke(true); }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
        public static void LoadAchievements(Action<IAchievement[]> callback) { Debug.Log("Social.LoadAchievements"); callback?.Invoke(new IAchievement[0]); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Debug.Log("Social.ReportScore " + score + " " + board); callback?.Invoke(true); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Debug.Log("Social.ReportProgress " + achievementID + " " + progress); callback?.Invoke(true); }
        public static void ShowAchievementsUI() => Debug.Log("Social.ShowAchievementsUI");
    }
}
