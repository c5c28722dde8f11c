namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// How to handle the device's data copy.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the local cache, or go to the network if necessary.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read from the network, failing if offline.
        /// </summary>
        ReadNetworkOnly,
    }
}
