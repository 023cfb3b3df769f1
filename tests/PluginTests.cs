/*
 * Checks what the plug-in's entry point and its IikoSink write to the console: Capture redirects
 * Console.Out, runs an action and returns the text, which each test compares with exact lines.
 */
using System;
using System.IO;
using Plugin.Extensions;
using Serilog;
using Serilog.Events;
using Xunit;

namespace Plugin.Tests
{
    // One class: the tests share Serilog's Log.Logger and the console, so they do not run in parallel.
    public class PluginTests
    {
        private static string Capture(Action action)
        {
            // NewLine is "\n" so the expected strings hold on any platform.
            var output = new StringWriter { NewLine = "\n" };
            Console.SetOut(output);
            action();
            return output.ToString();
        }

        [Fact]
        public void EntryPointStartsAndStopsTestPlugin()
        {
            EntryPoint plugin = null;
            Assert.Equal("INFO TestPlugin started, version 0.3.18\n", Capture(() => plugin = new EntryPoint()));
            // TestPlugin's stop line comes before the entry point's own.
            Assert.Equal("INFO TestPlugin stopped\nINFO Plugin stopped.\n", Capture(plugin.Dispose));
        }

        [Theory]
        [InlineData(LogEventLevel.Error, true, "ERROR message System.Exception: boom\n")]
        [InlineData(LogEventLevel.Error, false, "ERROR message\n")]
        [InlineData(LogEventLevel.Information, false, "INFO message\n")]
        [InlineData(LogEventLevel.Warning, true, "WARN message\n")]
        public void IikoSinkRoutesByLevel(LogEventLevel level, bool withException, string expected)
        {
            // Verbose lets every level reach the sink; only the Error line appends the exception,
            // as the Warning case shows.
            var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger();
            Assert.Equal(expected, Capture(() => logger.Write(level, withException ? new Exception("boom") : null, "message")));
        }
    }
}
