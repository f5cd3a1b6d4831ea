// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and for the
// Google Play Games plugin's PlayGamesPlatform, a sign-in service that is not rebuilt. Sign-in
// succeeds as this machine's user. Signed out, the user name is "" and every report fails: its
// callback gets false and nothing is kept. Signed in, it keeps each achievement's progress and
// steps and each leaderboard's scores, and its two screens print what it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's ILocalUser also extends IUserProfile (id, friends, authentication state and more).
    /// This stub keeps only the user name and Authenticate.
    /// </summary>
    public interface ILocalUser
    {
        string userName { get; }

        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Unity's ISocialPlatform also loads and creates achievements and leaderboards. Only reporting
    /// and the two screens are here.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until PlayGamesPlatform.Activate sets it, so every forwarding member here throws
        /// before then. Unity's Social.Active instead falls back to a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        bool signedIn;
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public string userName => signedIn ? Environment.UserName : "";

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void SignOut() => signedIn = false;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn) this.progress[achievementID] = Math.Max(progress, this.progress.GetValueOrDefault(achievementID));
            callback(signedIn);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (signedIn) this.steps[achievementID] = this.steps.GetValueOrDefault(achievementID) + steps;
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                if (!scores.ContainsKey(board)) scores[board] = new List<long>();
                scores[board].Add(score);
            }
            callback(signedIn);
        }

        public void ShowAchievementsUI()
        {
            if (!Screen()) return;
            IEnumerable<string> ids = progress.Keys.Union(steps.Keys);
            Console.WriteLine("Play Games achievements: " + string.Join(", ", ids.Select(id =>
                id + (progress.ContainsKey(id) ? " " + progress[id] + "%" : "") + (steps.ContainsKey(id) ? " " + steps[id] + " steps" : ""))));
        }

        public void ShowLeaderboardUI()
        {
            if (!Screen()) return;
            Console.WriteLine("Play Games leaderboard: " + string.Join(", ", scores.Select(s => s.Key + " best " + s.Value.Max())));
        }

        bool Screen()
        {
            if (!signedIn) Console.WriteLine("Play Games: not signed in");
            return signedIn;
        }
    }
}
