namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start type.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Values start at 1, so the default value 0 is no member.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2
    }
}
