// Stand-in for Serilog.Sinks.Http, not served here: posts the log events in batches to an HTTP endpoint,
// as a JSON array in Serilog's own JSON form; Serilog's batching queues and retries them.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog
{
    /// <summary>
    /// Http ignores queueLimitBytes, unlike Serilog.Sinks.Http, which caps its buffer at that many
    /// bytes.
    /// </summary>
    public static class HttpSinkExtensions
    {
        // Serilog's queue counts events, not bytes; the plug-in passes null: no limit.
        public static LoggerConfiguration Http(this LoggerSinkConfiguration sinkConfiguration, string requestUri, long? queueLimitBytes)
            => sinkConfiguration.Sink(new HttpSink { RequestUri = requestUri }, new BatchingOptions { QueueLimit = null });
    }

    internal sealed class HttpSink : IBatchedLogEventSink
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly JsonFormatter formatter = new JsonFormatter(closingDelimiter: ",");
        public string RequestUri;

        public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
        {
            var json = new StringWriter();
            foreach (var logEvent in batch)
                formatter.Format(logEvent, json);
            var content = new StringContent("[" + json.ToString().TrimEnd(',') + "]", Encoding.UTF8, "application/json");
            (await Client.PostAsync(RequestUri, content)).EnsureSuccessStatusCode();
        }

        public Task OnEmptyBatchAsync() => Task.CompletedTask;
    }
}
