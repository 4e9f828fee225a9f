// Stand-in for Serilog.Sink.AppCenter: the AppCenterSink writer on WriteTo and AppCenterTarget.
// App Center is an analytics service; this plain sink sends nothing anywhere and keeps the events
// its target lets through in Sent, as those App Center would have been given.
using System.Collections.Concurrent;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog.Sink.AppCenter
{
    public enum AppCenterTarget
    {
        OnlyError
    }

    public class AppCenterSink : ILogEventSink
    {
        private readonly AppCenterTarget target;

        public AppCenterSink(string appCenterSecret, AppCenterTarget target)
        {
            this.target = target;
        }

        /// <summary>
        /// Events taken by every App Center sink of the process, in the order they came.
        /// </summary>
        public static ConcurrentQueue<LogEvent> Sent { get; } = new ConcurrentQueue<LogEvent>();

        public void Emit(LogEvent logEvent)
        {
            if (this.target == AppCenterTarget.OnlyError && logEvent.Level < LogEventLevel.Error)
            {
                return;
            }

            Sent.Enqueue(logEvent);
        }
    }

    public static class AppCenterSinkExtensions
    {
        public static LoggerConfiguration AppCenterSink(this LoggerSinkConfiguration configuration, string appCenterSecret, AppCenterTarget target)
        {
            return configuration.Sink(new AppCenterSink(appCenterSecret, target));
        }
    }
}
