namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates how quickly the snapshot will be returned and whether the snapshot can be read from
    /// local cache.
    /// </summary>
    public enum DataSource
    {
        /// <remarks>Get data from the network if we do not find cached data. </remarks>
        ReadCacheOrNetwork = 0,

        /// <remarks>
        /// Get data from the network only. That means a cached version
        /// of the snapshot will notNOT be returned even if there is one.
        /// </remarks>
        ReadNetworkOnly = 1
    }
}
