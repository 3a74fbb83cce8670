/*
 * Exposes the plugin version as integer and string constants, plus a minimum core version code.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {
        public const int VersionInt = 0x0911;
        public const string VersionString = "0.9.11";
        public const long MinGmsCoreVersionCode = 6111000L;
    }
}
