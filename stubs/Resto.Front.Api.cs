// Stand-in for iikoFront's plug-in API (Resto.Front.Api), the host's own assembly: only the members this plug-in calls.
// It holds no licence logic and grants nothing.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        // The host's plug-in log: one line an entry on standard output.
        public static class Log
        {
            public static void Info(string message) => Console.WriteLine("INFO " + message);
            public static void Warn(string message) => Console.WriteLine("WARN " + message);
            public static void Error(string message) => Console.WriteLine("ERROR " + message);
            public static void Error(string message, Exception e) => Console.WriteLine($"ERROR {message} {e}");
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
