// Stand-in for the Unity engine (4.x API): the social API, without the sign-in service behind it.
// Not Unity's code and no platform: the local user signs in, achievements and scores are kept here and
// printed, and the leaderboard is "shown" by printing what it holds.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Host.Report("signed in");
                callback(true);
            }
        }

        static LocalUser user = new LocalUser();

        /// <summary>What the platform holds: achievement progress by id, and the scores of each leaderboard.</summary>
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        public static ILocalUser localUser { get { return user; } }

        internal static void Clear()
        {
            user = new LocalUser();
            achievements.Clear();
            scores.Clear();
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Host.Report("achievement " + achievementID + " " + progress);
            if (callback != null)
                callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.ContainsKey(board))
                scores[board] = new List<long>();
            scores[board].Add(score);
            Host.Report("score " + score + " to " + board);
            if (callback != null)
                callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, List<long>> board in scores)
            {
                List<long> sorted = new List<long>(board.Value);
                sorted.Sort((a, b) => b.CompareTo(a));
                Host.Report("leaderboard " + board.Key + ": " + string.Join(", ", sorted));
            }
        }
    }
}
