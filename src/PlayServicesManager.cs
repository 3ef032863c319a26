using UnityEngine;

public static class PlayServicesManager
{
    public const string LEADERBOARD_XP = "YOUR_LEADERBOARD_ID_XP";
    public const string LEADERBOARD_KILLS = "YOUR_LEADERBOARD_ID_KILLS";
    public const string LEADERBOARD_HUNTS = "YOUR_LEADERBOARD_ID_HUNTS";

    public static void SubmitScoreXP(int xp) { SubmitScore(xp, LEADERBOARD_XP); }
    public static void SubmitScoreKILLS(int kills) { SubmitScore(kills, LEADERBOARD_KILLS); }
    public static void SubmitScoreHUNTS(int hunts) { SubmitScore(hunts, LEADERBOARD_HUNTS); }

    static void SubmitScore(long score, string board)
    {
        Social.ReportScore(score, board, success => Debug.Log("Score " + score + " to " + board + ": " + success));
    }

    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + ": " + success));
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
