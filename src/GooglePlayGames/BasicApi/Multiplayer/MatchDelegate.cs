namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Defines a delegate for processing events of turn based matches.
    /// </summary>
    /// <param name="match">Match.</param>
    /// <param name="shouldAutoLaunch">If set to <c>true</c>, should auto launch.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
