namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// The platform's Play Games service, as PlayGamesPlatform calls it.
    /// </summary>
    public interface IPlayGamesClient
    {
        /// <summary>
        /// Signs the player in; the callback tells whether it succeeded.
        /// </summary>
        void Authenticate(Action<bool> callback);

        /// <summary>
        /// Whether a player is signed in.
        /// </summary>
        bool IsAuthenticated();

        /// <summary>
        /// Posts a score to a leaderboard; the callback tells whether it was taken.
        /// </summary>
        void SubmitScore(string leaderboardId, long score, Action<bool> callback);

        /// <summary>
        /// Opens the leaderboard's own screen.
        /// </summary>
        void ShowLeaderboardUI(string leaderboardId);
    }
}
