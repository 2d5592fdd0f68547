namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A turn based match.
    /// </summary>
    public class TurnBasedMatch
    {
    }
}
