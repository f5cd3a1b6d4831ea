using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games as Unity's Social platform: sign-in, achievements and the high score
/// leaderboard. Reports made while signed out fail and are not kept.
/// </summary>
public class GPGSHelper : MonoBehaviour
{
    void Start ()
    {
        PlayGamesPlatform.Activate();
    }

    public void LogIn ()
    {
        Social.localUser.Authenticate((bool success) => Debug.Log("Play Games sign-in " + (success ? "succeeded" : "failed")));
    }

    public void OnLogOut ()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public void completeAchievement (string id)
    {
        Social.ReportProgress(id, 100.0, (bool success) => { });
    }

    public void incrementAchievement (string id, int steps)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => { });
    }

    public void AddScoreToLeaderBoard (int score)
    {
        Social.ReportScore(score, FreeFallGooglePlayRescources.leaderboard_high_score, (bool success) => { });
    }

    public void ShowLeaderBoard ()
    {
        Social.ShowLeaderboardUI();
    }

    public void showAchievements ()
    {
        Social.ShowAchievementsUI();
    }
}
