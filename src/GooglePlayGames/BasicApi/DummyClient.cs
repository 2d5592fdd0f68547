// The sign-in stand-in: no Play Games service runs here, so sign-in fails, nobody is signed in and
// a score report fails.
namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// The client for a platform without Play Games.
    /// </summary>
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }

        public bool IsAuthenticated()
        {
            return false;
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            callback(false);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("no Play Games service here to show leaderboard " + leaderboardId);
        }
    }
}
