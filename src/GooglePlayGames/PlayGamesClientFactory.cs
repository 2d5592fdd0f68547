namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Encapsulates pluggable configuration for Play Games. This is how platform-specific
    /// features are integrated in the library without requiring that behavior be bundled
    /// within it. 
    /// </summary>
    internal class PlayGamesClientFactory
    {
#if UNITY_ANDROID
        public PlayGamesClientFactory()
        {
        }
#else
        public PlayGamesClientFactory()
        {
        }
#endif

        /// <summary>
        /// Gets the platform play games client based on the current
        /// platform.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
#if UNITY_ANDROID
            if (UnityEngine.Application.isEditor)
            {
                return new DummyClient();
            }
            else
            {
                return new DummyClient();
            }
#else
            return new DummyClient();
#endif
        }
    }
}
