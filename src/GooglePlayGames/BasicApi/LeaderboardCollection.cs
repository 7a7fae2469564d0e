namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collections.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Values start at 1, so an unset field of this type holds 0, which is no member.
        /// </summary>
        Public = 1,
        Social = 2
    }
}
