namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// Play Games as the engine's social platform and its local user: each call is handed on to
    /// the client that PlayGamesClientFactory gives for this platform.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;

        private readonly IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient();

        private string defaultLeaderboardId;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes Play Games the platform behind UnityEngine.Social.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated
        {
            get { return client.IsAuthenticated(); }
        }

        public void Authenticate(Action<bool> callback)
        {
            client.Authenticate(callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            client.SubmitScore(board, score, callback);
        }

        /// <summary>
        /// Sets the leaderboard that ShowLeaderboardUI opens.
        /// </summary>
        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboardId = leaderboardId;
        }

        public void ShowLeaderboardUI()
        {
            client.ShowLeaderboardUI(defaultLeaderboardId);
        }
    }
}
