namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Values start at 1, so an unset field of this type holds 0, which is no member.
        /// </summary>
        Hidden = 1,         // don't mess with indexes..
        Revealed = 2
    }
}
