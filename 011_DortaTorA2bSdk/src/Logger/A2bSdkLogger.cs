/*
 * Routes all logging through Serilog into a custom sink that re-raises each event through the
 * SDK's event mechanism. The logger owns a single sink instance; every rendered message, its level
 * label and a local timestamp are packed into an A2bSdkDebugLogEventArgs and passed to the
 * inherited SendDebugLog.
 */
using DortaTor.A2bSdk.Api;
using System;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace DortaTor.A2bSdk.Logger
{
    public class A2bSdkLogger
    {
        private Serilog.Core.Logger logger = null;
        private A2bSdkSink sink = null;

        /// <summary>
        /// Logger
        /// </summary>
        public Serilog.ILogger Logger => logger;


        public A2bSdkLogger()
        {
            sink = new A2bSdkSink();

            // Verbose is the lowest Serilog level, so every event reaches the sink, which is the
            // only output.
            logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(sink).CreateLogger();

            // First record of session
            logger.Verbose("Start ADI A2b SDK C# Logging");
        }
    }

    /// <summary>
    /// Wrapper for Serilog Sink
    /// </summary>
    public class A2bSdkSink : A2bSdkEvents, ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            A2bSdkDebugLogEventArgs e = new A2bSdkDebugLogEventArgs
            {
                TextLog = logEvent.RenderMessage(),
                Level = translateEnum(logEvent),
                TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffzzz")
            };

            SendDebugLog(e);
        }

        private static string translateEnum(Serilog.Events.LogEvent a)
        {
            // Verbose maps to "INFO", and Information, having no case, falls through to "TRACE".
            switch (a.Level)
            {
                case LogEventLevel.Debug:
                    return "DEBUG";
                case LogEventLevel.Error:
                    return "Error";
                case LogEventLevel.Fatal:
                    return "FATAL";
                case LogEventLevel.Verbose:
                    return "INFO";
                case LogEventLevel.Warning:
                    return "WARN";
                default:
                    return "TRACE";
            }
        }
    }
}
