using Serilog;

namespace TestPlugin
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        /// <summary>
        /// Takes the logger configured by the entry point, so the plug-in logs through its sinks.
        /// </summary>
        public static void Initialize()
        {
            // Copies the logger once, so call this after Log.Logger is configured; later
            // assignments go unseen.
            Log = Serilog.Log.Logger;
        }
    }
}
