using UnityEngine;

namespace DataLinks
{
    /// <summary>
    /// The leaderboards part of DataLink (DataLink.leaderboards).
    /// </summary>
    public class DataLinkLeaderboards
    {
        /// <summary>
        /// onReported gets whether the platform took the score; it may be null.
        /// </summary>
        public void SubmitScore(DataLinkLB leaderboard, int score, System.Action<bool> onReported)
        {
            Social.ReportScore(score, leaderboard.id, onReported);
        }

        /// <summary>
        /// Unity 4's Social API shows all leaderboards at once, so the board is not picked out.
        /// </summary>
        public void ShowLeaderboard(DataLinkLB leaderboard)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
