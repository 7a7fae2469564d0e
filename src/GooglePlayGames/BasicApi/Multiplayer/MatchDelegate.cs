namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Called when a <code>TurnBasedMatch</code> has been acknowledged by the user for an action (new, finish, quit etc.)
    /// </summary>
    /// <param name="match">The match to process.</param>
    /// <param name="shouldAutoLaunch">
    /// If set to <c>true</c> process the match immediatly.
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
