namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Defines a delegate for processing events of invitations received from other players.
    /// </summary>
    /// <param name="invitation">Invitation.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, should auto accept.</param>
    public delegate void
        InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
