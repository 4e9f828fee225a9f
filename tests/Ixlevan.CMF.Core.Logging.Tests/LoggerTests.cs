/*
 * Exercises the Logger builder, which configures Serilog's static Log through chained calls that
 * end in BuildLogger. It also exercises LogHelper, which finds, zips and deletes the daily log
 * files in the folder that WriteToFlatFile sets. Each test builds a logger, writes events, then
 * closes and flushes Log so the files are complete before it reads them back or zips them. Test A
 * must run before any flat-file set-up, so the tests run in name order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Ixlevan.CMF.Core.Logging;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sink.AppCenter;
using Xunit;

namespace Ixlevan.CMF.Core.Logging.Tests
{
    /// <summary>
    /// All tests share Serilog's static Log and the folder LogHelper reads, so they stay in this one
    /// class and run in the order of their names: A runs before any flat file set-up.
    /// </summary>
    [TestCaseOrderer("Ixlevan.CMF.Core.Logging.Tests.ByNameOrderer", "Ixlevan.CMF.Core.Logging.Tests")]
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// Written as the first line of each new log file.
        /// </summary>
        private const string Header = "Ixlevan log header";

        /// <summary>
        /// A new GUID per test instance gives each test its own folder under the temp path, so it
        /// starts with no log files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ixlevan-logs-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Log.CloseAndFlush runs first so the sinks release the log files before the folder is
        /// deleted. File.Delete does not throw for a missing file, so both zip paths are removed
        /// whether or not a test made them.
        /// </summary>
        public void Dispose()
        {
            Log.CloseAndFlush();
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }

            File.Delete(this.folder + ".zip");
            File.Delete(this.folder + "-secret.zip");
        }

        [Fact]
        public async Task A_LogHelper_BeforeFlatFileSetUp_Throws()
        {
            const string message = "Logging not configured to write to the file system!";

            // All four helpers throw this same message until WriteToFlatFile has been called.
            Assert.Equal(message, (await Assert.ThrowsAsync<Exception>(() => LogHelper.ZipLogs())).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => LogHelper.DeleteAllLogFiles()).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => LogHelper.GetLogFileForToday()).Message);
            Assert.Equal(message, Assert.Throws<Exception>(() => LogHelper.GetLogFileForDate(DateTime.Today)).Message);
        }

        [Fact]
        public void B_WriteToFlatFile_WritesDailyFileWithHeaderAndEventsAtLevel()
        {
            // The minimum level is Information, so the Debug event is dropped and only the header,
            // the INF line and the WRN line remain.
            Logger.LogBuilder().Enrich().LevelInformation().WriteToFlatFile(7, this.folder, Header).BuildLogger();
            Log.Information("information {Number}", 1);
            Log.Warning("warning");
            Log.Debug("debug");
            Log.CloseAndFlush();

            var file = Assert.Single(Directory.GetFiles(this.folder));
            Assert.StartsWith(typeof(Logger).FullName, Path.GetFileName(file));
            Assert.EndsWith(".log", file);
            var lines = File.ReadAllLines(file);
            Assert.Equal(3, lines.Length);
            Assert.Equal(Header, lines[0]);
            // Each line holds a local timestamp with milliseconds, the UTC offset, a three-letter
            // level in brackets, then the rendered message with 1 in place of {Number}.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} [+-]\d\d:\d\d \[INF\] information 1$", lines[1]);
            Assert.EndsWith("[WRN] warning", lines[2]);
        }

        [Fact]
        public void C_WriteToFlatFileAsync_WritesThroughBufferOnCloseAndFlush()
        {
            // The folder is given with a trailing slash. The async sink buffers events and writes
            // them when CloseAndFlush disposes it.
            Logger.LogBuilder().WriteToFlatFileAsync(7, this.folder + "/", Header).BuildLogger();
            Log.Information("buffered");
            Log.CloseAndFlush();

            var lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(this.folder, "*.log")));
            Assert.Equal(Header, lines[0]);
            Assert.EndsWith("[INF] buffered", lines[1]);
        }

        [Fact]
        public async Task D_LogHelper_FindsZipsAndDeletesLogFiles()
        {
            Logger.LogBuilder().WriteToFlatFile(7, this.folder, Header).BuildLogger();
            Log.Information("zipped");
            Log.CloseAndFlush();
            var logFile = Directory.GetFiles(this.folder).Single();
            // A non-log file in the same folder, used to check that LogHelper neither returns nor
            // deletes it.
            File.WriteAllText(Path.Combine(this.folder, "keep.txt"), "kept");

            Assert.Equal(logFile, LogHelper.GetLogFileForToday());
            Assert.Equal(logFile, LogHelper.GetLogFileForDate(DateTime.Now));
            // Only today's file exists, so a date one day back gives null rather than an
            // exception.
            Assert.Null(LogHelper.GetLogFileForDate(DateTime.Today.AddDays(-1)));

            var destination = this.folder + "-secret.zip";
            // Given a destination and a password, ZipLogs returns the destination and encrypts the
            // entries. Reading without the password throws, and with it the first line is the
            // header.
            Assert.Equal(destination, await LogHelper.ZipLogs(destination, "secret"));
            using (var zip = new ZipFile(destination))
            {
                var entry = zip.GetEntry(Path.GetFileName(logFile));
                Assert.True(entry.IsCrypted);
                Assert.Throws<ZipException>(() => zip.GetInputStream(entry).ReadByte());
                zip.Password = "secret";
                using (var reader = new StreamReader(zip.GetInputStream(entry)))
                {
                    Assert.Equal(Header, reader.ReadLine());
                }
            }

            // With no arguments, the zip goes to the folder path plus .zip and is not encrypted.
            Assert.Equal(this.folder + ".zip", await LogHelper.ZipLogs());
            using (var zip = new ZipFile(this.folder + ".zip"))
            {
                Assert.False(zip.GetEntry(Path.GetFileName(logFile)).IsCrypted);
            }

            Assert.True(LogHelper.DeleteAllLogFiles());
            Assert.Equal("keep.txt", Path.GetFileName(Assert.Single(Directory.GetFiles(this.folder))));
        }

        [Fact]
        public async Task E_ZipLogs_WithNoLogFiles_Throws()
        {
            // WriteToFlatFile alone, without BuildLogger, sets the folder for LogHelper. So
            // GetLogFileForToday returns null instead of raising the not-configured error, and
            // ZipLogs reports that there is nothing to zip.
            Logger.LogBuilder().WriteToFlatFile(7, this.folder);

            Assert.Null(LogHelper.GetLogFileForToday());
            Assert.Equal("No log files to zip!", (await Assert.ThrowsAsync<Exception>(() => LogHelper.ZipLogs())).Message);
        }

        [Theory]
        [InlineData(nameof(Logger.LevelVerbose), LogEventLevel.Verbose)]
        [InlineData(nameof(Logger.LevelDebug), LogEventLevel.Debug)]
        [InlineData(nameof(Logger.LevelInformation), LogEventLevel.Information)]
        [InlineData(nameof(Logger.LevelWarning), LogEventLevel.Warning)]
        [InlineData(nameof(Logger.LevelError), LogEventLevel.Error)]
        [InlineData(nameof(Logger.LevelFatal), LogEventLevel.Fatal)]
        public void F_LevelMethods_PassEventsAtOrAboveTheirLevel(string levelMethod, LogEventLevel minimum)
        {
            var sink = new CollectingSink();
            // The level method is found by name and called on a fresh builder, and the test adds
            // its own sink. For LevelWarning, for example, the expected levels are Warning, Error
            // and Fatal, in enum order.
            var configuration = (LoggerConfiguration)typeof(Logger).GetMethod(levelMethod).Invoke(null, new object[] { Logger.LogBuilder() });
            // Disposing the logger at the end of the using block flushes the events to the sink
            // before the assert.
            using (var logger = configuration.WriteTo.Sink(sink).CreateLogger())
            {
                foreach (LogEventLevel level in Enum.GetValues(typeof(LogEventLevel)))
                {
                    logger.Write(level, "event");
                }
            }

            Assert.Equal(Enum.GetValues(typeof(LogEventLevel)).Cast<LogEventLevel>().Where(level => level >= minimum), sink.Levels);
        }

        [Fact]
        public void G_DebugApplicationInsightsAndAppCenter_BuildWorkingLogger()
        {
            Logger.LogBuilder().WriteToDebugWindow().WriteToApplicationInsights().WriteToAppCenter("app-center-secret").BuildLogger();
            Log.Error("error");
            Log.CloseAndFlush();

            // AppCenterSink.Sent holds the events the App Center sink sent; the Error event must
            // be among them.
            Assert.Contains(AppCenterSink.Sent, logEvent => logEvent.MessageTemplate.Text == "error");
        }

        /// <summary>
        /// Records each event's level in the order Emit receives it.
        /// </summary>
        private class CollectingSink : ILogEventSink
        {
            public List<LogEventLevel> Levels { get; } = new List<LogEventLevel>();

            public void Emit(LogEvent logEvent)
            {
                this.Levels.Add(logEvent.Level);
            }
        }
    }
}
