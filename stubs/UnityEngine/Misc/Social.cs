// Stand-in for UnityEngine.Social: the platform's achievement and leaderboard screens, printed.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            Console.WriteLine("[Social] LoadAchievements");
            callback(new IAchievement[0]);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] ShowAchievementsUI");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] ShowLeaderboardUI");
        }

        /// <summary>
        /// Prints the report and tells the caller it went through.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[Social] ReportScore " + score + " to " + board);
            callback(true);
        }
    }
}
