using UnityEngine;

namespace Assets.Scripts.GoogleGameServices
{
    /// <summary>
    /// Posts the player's numbers to the Play Games leaderboards through Social; the platform
    /// must be activated and signed in for a report to arrive.
    /// </summary>
    public static class GoogleGSHelper
    {
        /// <summary>
        /// The arcade (ghost) high score.
        /// </summary>
        public static void ReportScore(int score)
        {
            ReportToLeaderboard(score, GPGSIds.leaderboard_ghost_high_scores);
        }

        public static void ReportCheckpointScore(int score)
        {
            ReportToLeaderboard(score, GPGSIds.leaderboard_checkpoint_high_scores);
        }

        public static void ReportTotalPotsFilled(int potsFilled)
        {
            ReportToLeaderboard(potsFilled, GPGSIds.leaderboard_pots_filled);
        }

        public static void ReportLongestPerfectStreak(int streak)
        {
            ReportToLeaderboard(streak, GPGSIds.leaderboard_longest_perfect_streak);
        }

        private static void ReportToLeaderboard(long value, string leaderboardID)
        {
            Social.ReportScore(value, leaderboardID, success =>
            {
                if (!success)
                {
                    Debug.Log("Leaderboard report failed: " + leaderboardID);
                }
            });
        }
    }
}
