/*
 * Compile-time settings shared by the entry point and its logger: the license module id, log
 * endpoints, release version and type, and names used as log tags.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://YOUR_SENTRY_PUBLIC_KEY@sentry.example/56";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.3.18";//{major}.{minor}.{patch}-{beta}.{alpha}
        /// <summary>
        /// Used as both the Sentry environment and the ReleaseType property on every log event.
        /// </summary>
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
