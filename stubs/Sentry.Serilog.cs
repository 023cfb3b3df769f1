// Stand-in for Sentry.Serilog, not served here: a Serilog sink that hands log events on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;
        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration sinkConfiguration, Action<SentrySerilogOptions> configure)
        {
            var sink = new SentrySink();
            configure(sink.Options);
            SentrySdk.Init(sink.Options);
            return sinkConfiguration.Sink(sink);
        }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        public readonly SentrySerilogOptions Options = new SentrySerilogOptions();

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // Sentry's levels run Debug, Info, Warning, Error, Fatal from 0 (breadcrumbs' from -1): Serilog's less Verbose.
            var level = Math.Max(0, (int)logEvent.Level - 1);
            if (logEvent.Level >= Options.MinimumEventLevel)
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = (SentryLevel)level });
            if (logEvent.Level >= Options.MinimumBreadcrumbLevel)
                SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)(level - 1));
        }

        // Flushes what is queued and closes the SDK when the logger is closed.
        public void Dispose() => SentrySdk.Close();
    }
}
