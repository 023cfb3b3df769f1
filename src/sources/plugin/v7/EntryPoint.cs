/*
 * Entry point the front API host creates for the plugin. The constructor builds the global Serilog
 * logger, initializes the test plugin's context and starts the plugin, passing it a stack of
 * disposables. Any startup exception is caught and written to the host's log instead of being
 * thrown. Dispose stops the plugin, disposes the stack's contents newest first, then flushes
 * Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry.Serilog;
using Serilog;
using LogEventLevel = Serilog.Events.LogEventLevel;
using static Plugin.Consts;

namespace Plugin
{
    [PluginLicenseModuleId(PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Passed to TestPlugin.Plugin.Run; whatever is pushed here is popped and disposed in
        /// Dispose, newest first.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            try
            {
                // Runs before Run so the logger and plugin context already exist when the plugin
                // starts.
                InitializeComponents();
                TestPlugin.Plugin.Run(subscriptions, ReleaseVersion);
            }
            catch (Exception e)
            {
                // Uses the host's log directly, which still works if the Serilog setup itself
                // failed.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            var config = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", ProjectName)
                .Enrich.WithProperty("SourceName", SourceName)
                .Enrich.WithProperty("ReleaseVersion", ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", ReleaseType);

            // No minimum level is set, so Serilog's default of Information applies and Debug and
            // Verbose events are dropped. Events go to three sinks: the HTTP endpoint, Sentry
            // (Warning and above only, for both events and breadcrumbs) and the host log through
            // IikoSink.
            Log.Logger = config.WriteTo
                .Http(ElkUrl, null)
                .WriteTo
                .Sentry(o =>
                {
                    o.Dsn = SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    o.Environment = ReleaseType;
                    o.Release = ReleaseVersion;
                    o.MinimumBreadcrumbLevel = LogEventLevel.Warning;
                    o.MinimumEventLevel = LogEventLevel.Warning;
                    o.DefaultTags.Add("ProjectName", ProjectName);
                    o.DefaultTags.Add("SourceName", SourceName);
                    o.DefaultTags.Add("ReleaseVersion", ReleaseVersion);
                    o.DefaultTags.Add("ReleaseType", ReleaseType);
                })
                .WriteTo
                .IikoSink()
                .CreateLogger();
        }

        /// <summary>
        /// A method is called when closing the application process.
        /// </summary>
        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            
            // Each Dispose has its own try block, so one failing subscription does not stop the
            // rest from being released.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // Flushed after the subscriptions are disposed so that messages logged during teardown
            // are still sent. The last message goes straight to the host log because Serilog is
            // already closed.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
