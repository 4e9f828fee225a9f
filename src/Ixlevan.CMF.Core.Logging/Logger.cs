using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Serilog;
using Serilog.Configuration;
using Serilog.Debugging;
using Serilog.Events;
using Serilog.Sinks.File;
using Serilog.Sinks.File.Header;
using Serilog.Sinks.Debug;
using Serilog.Sink.AppCenter;
using Serilog.Sinks.ApplicationInsights;
using System;
using System.IO;

namespace Ixlevan.CMF.Core.Logging {
    public static class Logger {
        /// <summary>
        /// Set only by the flat file writers; LogHelper treats null or empty as "no file logging
        /// configured". The last WriteToFlatFile call wins, so two file sinks leave only the second
        /// folder visible to LogHelper.
        /// </summary>
        internal static string ActualLogDirPath;

        /// <summary>
        /// Folder used when no custom path is given, a "Logs" subfolder under the local application
        /// data folder.
        /// </summary>
        internal static string DefaultFolderPath {
            get {
                return Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ),
                    "Logs" );
            }
        }

        /// <summary>
        /// Base file name built from the type's full name. With daily rolling the file sink inserts
        /// the date before the extension, so real files still end in ".log", which is what
        /// LogHelper searches for.
        /// </summary>
        internal static string DefaultFileName {
            get {
                return typeof( Logger ).FullName + ".log";
            }
        }

        /// <summary>
        /// Creates a default new logger configuration with no sinks attached
        /// </summary>
        /// <returns></returns>
        public static LoggerConfiguration LogBuilder() {
            // Returned with no minimum level set, Serilog's default of Information applies until a
            // Level method is called.
            return new LoggerConfiguration();
        }

        /// <summary>
        /// Adds the Log Context enriched itme to each log message
        /// This is recommended
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration Enrich( this LoggerConfiguration configuration ) {
            return configuration
                .Enrich.FromLogContext();
        }

        #region Verbose level

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to verbose (highest all allowed and least filtered)
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelVerbose( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Verbose();
        }

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to debug (5th highest so cuts out lots of information)
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelDebug( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Debug();
        }

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to informational (3rd highest)
        /// This is recommended
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelInformation( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Information();
        }

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to warning (2nd lowest so filters out lots of verbose items)
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelWarning( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Warning();
        }

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to error (All except fatal)
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelError( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Error();
        }

        /// <summary>
        /// Sets the minimum level allowed to pass to logging sinks to fatal (lowest so applies to production code where nothing should fail unexpectedly)
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration LevelFatal( this LoggerConfiguration configuration ) {
            return configuration.MinimumLevel.Fatal();
        }

        #endregion

        #region write extensions to the various sinks - useful

        /// <summary>
        /// Write the log items out to the debug window of visual studio
        /// Recommend its used in debug settings for preference
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static LoggerConfiguration WriteToDebugWindow( this LoggerConfiguration configuration ) {
            return configuration.WriteTo.Debug();
        }

        /// <summary>
        /// Write the log tiems out as flat files in rolling format
        /// Uses a default path that can be overridden if necessary
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="noDaysToRetain">Number of days log files wil be retianed until deletion</param>
        /// <param name="customLogPath">Log path that overrides the default one if required</param>
        /// <param name="logFileHeader">Specify header file </param>
        /// <returns></returns>
        public static LoggerConfiguration WriteToFlatFile( this LoggerConfiguration configuration, int noDaysToRetain,
            string customLogPath = null, string logFileHeader = null ) {
            // Must run before the sink is created so LogHelper can find the files even if the
            // logger is never built.
            ActualLogDirPath = customLogPath ?? DefaultFolderPath;
            // TrimEnd stops a trailing slash on the custom path from producing a double slash,
            // e.g. "/data/Logs/" becomes "/data/Logs/" plus the file name. Backslashes are not
            // trimmed.
            var fullLogFilePath = ActualLogDirPath.TrimEnd( '/' ) + "/" + DefaultFileName;
#pragma warning disable CS0618 // Type or member is obsolete
            // An empty or null header means no hooks, so files are written without a header line.
            var header = string.IsNullOrEmpty( logFileHeader ) ? null : new HeaderWriter( logFileHeader );
#pragma warning restore CS0618 // Type or member is obsolete
            // retainedFileCountLimit counts files, not days; it matches days only because one file
            // is rolled per day. A size-based roll would delete history sooner.
            return configuration.WriteTo.File( fullLogFilePath, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, retainedFileCountLimit: noDaysToRetain, hooks: header );
        }

        /// <summary>
        /// Write the log tiems out as flat files in rolling format
        /// Uses a default path that can be overridden if necessary
        /// 
        /// This uses the async buffered version which holds up to 10000 log events in memory before they are written
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="noDaysToRetain">Number of days log files wil be retianed until deletion</param>
        /// <param name="customLogPath">Log path that overrides the default one if required</param>
        /// <param name="logFileHeader">Specify header file </param>
        /// <returns></returns>
        public static LoggerConfiguration WriteToFlatFileAsync( this LoggerConfiguration configuration, int noDaysToRetain,
            string customLogPath = null, string logFileHeader = null ) {
            // Same path rules as WriteToFlatFile; keep both in step so LogHelper sees the same
            // folder.
            ActualLogDirPath = customLogPath ?? DefaultFolderPath;
            var fullLogFilePath = ActualLogDirPath.TrimEnd( '/' ) + "/" + DefaultFileName;
#pragma warning disable CS0618 // Type or member is obsolete
            var header = string.IsNullOrEmpty( logFileHeader ) ? null : new HeaderWriter( logFileHeader );
#pragma warning restore CS0618 // Type or member is obsolete
            // With a buffer of 10000 events, entries still queued are lost unless the logger is
            // flushed or closed before the process ends. If the buffer fills, further events may
            // be dropped rather than blocking the caller.
            return configuration.WriteTo.Async( a => a.File( fullLogFilePath, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, retainedFileCountLimit: noDaysToRetain, hooks: header ), bufferSize: 10000 );

        }

        /// <summary>
        /// Write the log items out to application insight log items
        /// You must pass in instrument Key as this is not available iside the .net standard core library
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="instrumentKey"></param>
        /// <returns></returns>
        public static LoggerConfiguration WriteToApplicationInsights( this LoggerConfiguration configuration, string instrumentKey = null ) {
            // A null key leaves the client's key empty, so telemetry is sent only when a key is
            // supplied by the default configuration.
            var telemetryClient = new TelemetryClient( TelemetryConfiguration.CreateDefault() ) { InstrumentationKey = instrumentKey ?? string.Empty };
#pragma warning disable CS0618 // Type or member is obsolete
            return configuration.WriteTo.ApplicationInsights( telemetryClient, Serilog.TelemetryConverter.Events );
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Write the log items out to app center log items
        /// You must pass in a valid secret that links to an app center account
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="appCenterSecret"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static LoggerConfiguration WriteToAppCenter(this LoggerConfiguration configuration, string appCenterSecret,
            AppCenterTarget target = AppCenterTarget.OnlyError) {
            // Defaults to sending only errors, so lower level events reach the other sinks but not
            // App Center unless another target is chosen.
            return configuration.WriteTo.AppCenterSink( appCenterSecret: appCenterSecret, target: target );
        }

        #endregion

        #region Build the logger

        /// <summary>
        /// Coplies the logger build to Log.Logger
        /// Must be called to enable the logger
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public static void BuildLogger( this LoggerConfiguration configuration ) {
            // Replaces the global Log.Logger; any earlier logger is not disposed here, so its
            // buffered entries are not flushed by this call.
            Log.Logger = configuration.CreateLogger();
        }

        #endregion
    }
}
