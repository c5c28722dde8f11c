namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Leaderboard timespan.  Used when loading scores for a particular leaderboard.
    ///
    /// Currently, public leaderboards will always return all-time results regardless of
    /// the setting here, and Social leaderboards will only show daily, weekly or all-time
    /// scores based on the timespan.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily leaderboards only scores from the current day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly leaderboards only show scores from the current week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// This option allows for leaderboards which dont reset.
        /// </summary>
        AllTime = 3,
    }

    /// <summary>
    /// Leaderboard collection.  This defines which type of leaderboard you are loading.
    ///
    /// Valid Options are Public (normal leaderboards) and Social (leaderboards between friends).
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboards are what you expect - all shared scores on the leaderboard.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboards can only be loaded by social scores, they will only show
        /// scores from the player's friends on the platform.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Leaderboard start.  This defines the initial loading position within the leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// This loads the visible scores at the TOP of the leaderboard.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// This loads the scroe closest to the users current (or social) ranking on the leaderboard.
        /// </summary>
        PlayerCentered = 2,
    }
}
