namespace GooglePlayGames
{
    /// <summary>
    /// Values are const, so callers compiled against them keep the values they saw.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version number of the client as an integer.
        /// </summary>
        public const int VersionInt = 00002306;
        /// <summary>
        /// The version number of the client as a string.
        /// </summary>
        public const string VersionString = "0.9.02";

        public const long MinGmsCoreVersionCode = 4452000;
    }
}
