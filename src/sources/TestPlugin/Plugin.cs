using System;
using System.Collections.Generic;

namespace TestPlugin
{
    public static class Plugin
    {
        /// <summary>
        /// Called when the plug-in is loaded; subscriptions pushed on the stack are disposed when it closes.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string version)
        {
            // The :l format writes the string without quotes, so the line reads version 0.3.18,
            // not "0.3.18".
            PluginContext.Log.Information("TestPlugin started, version {Version:l}", version);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("TestPlugin stopped");
        }
    }
}
