namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is no member.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
