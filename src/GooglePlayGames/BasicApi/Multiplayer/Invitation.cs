namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// An invitation received from another player.
    /// </summary>
    public class Invitation
    {
    }
}
