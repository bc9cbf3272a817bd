/*
 * Exercises the logging layer end to end: each test points PMLogFileName at a fresh temp folder,
 * configures logging or asks ALogManager for loggers, and writes a line. It then reads the root
 * appender's file back and counts the matching lines. All tests share the one log4net repository
 * kept for ALogManager's assembly, so appenders added by one test are still there for the next.
 * One test runs on a thread of its own to inspect log4net ThreadContext properties. The last test
 * drives LogConfigTopAPI against a compact configuration file while a backup is created and then
 * restored.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Logging.Configuration;
using Xunit;

namespace TeltaNia.Tests.P002
{
    public class LoggingTests
    {
        [Fact]
        public void ConfiguredLoggerAndTracerWriteToTheLogFile()
        {
            // Configure() takes the file from PMLogFileName when no app setting names it (unless another test configured
            // logging first); the root level is opened so that the tracer lines (level FLOW) are written.
            Environment.SetEnvironmentVariable("PMLogFileName", Path.Combine(ToolRunner.NewTempFolder(), "p002.log"));
            ALogManager.DalneNorConfigureLogger();
            // The repository keyed by ALogManager's assembly is the one whose Root and appenders
            // are read below; the cast to Hierarchy is what exposes Root and its Level.
            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository(typeof(ALogManager).Assembly);
            hierarchy.Root.Level = log4net.Core.Level.All;
            IALog logger = ALogManager.GetLogger(typeof(LoggingTests));

            // Disposing the tracer at the end of the using block writes its closing line, so the
            // info line falls between the '-->>' and '<<--' markers. The assertions expect only
            // the part of the name after the dot to follow each marker.
            using (Tracer.GetTracer("P002.TracedWork", logger))
            {
                logger.Info("P002 log line");
            }

            // File holds the path the appender resolved, which can differ from the path just set
            // if logging was already configured.
            string file = hierarchy.Root.Appenders.OfType<FileAppender>().First().File;
            string text;
            // FileShare.ReadWrite allows the open while the appender still holds the file for
            // writing; a read that shares only reading would be refused.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                text = reader.ReadToEnd();
            }
            // Once: configuring must add one appender, not one per re-entry.
            Assert.Single(text.Split('\n'), l => l.Contains("P002 log line"));
            Assert.Contains("-->> TracedWork", text);
            Assert.Contains("<<-- TracedWork", text);
        }

        [Fact]
        public void RepeatedLoggerRequestsWithAFallbackContextWriteEachLineOnce()
        {
            // No ApplicationContext setting and no XML file: each request with a fallback context sets logging up again.
            Environment.SetEnvironmentVariable("PMLogFileName", Path.Combine(ToolRunner.NewTempFolder(), "p002.log"));
            // The result of this first call is thrown away; it exists so that the second call
            // re-enters the fallback setup, which is the case the single-line assertion checks.
            ALogManager.GetLogger(typeof(LoggingTests), "", "P002Context");
            IALog logger = ALogManager.GetLogger(typeof(LoggingTests), "", "P002Context");

            logger.Info("P002 fallback line");

            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository(typeof(ALogManager).Assembly);
            // Last() takes the most recently added FileAppender rather than the first one, which
            // an earlier test may have added.
            string file = hierarchy.Root.Appenders.OfType<FileAppender>().Last().File;
            string text;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                text = reader.ReadToEnd();
            }
            Assert.Single(text.Split('\n'), l => l.Contains("P002 fallback line"));
        }

        [Fact]
        public void UpdateLoggerStartsANewRequestOnAPooledThreadNamedByAnEarlierOne()
        {
            // Written by the worker and read only after Join, because ThreadContext properties
            // belong to the thread that set them.
            object count = null, reference = null;
            var worker = new Thread(() =>
            {
                // An earlier request on this pooled thread logged, and left its counter and session reference behind.
                ALogManager.GetLogger(typeof(LoggingTests)).Info("P002 earlier request");
                log4net.ThreadContext.Properties["BackendCallCount"] = 3;
                log4net.ThreadContext.Properties["GlobalLogReference"] = "P002-other-session";

                // The helper client gets null here; the assertions after Join expect UpdateLogger
                // to reset the counter to 1 and to replace the reference with the thread's name.
                new ALogHelperClient(null).UpdateLogger();
                count = log4net.ThreadContext.Properties["BackendCallCount"];
                reference = log4net.ThreadContext.Properties["GlobalLogReference"];
            }) { Name = "P002-pooled" };
            worker.Start();
            worker.Join();

            Assert.Equal(1, count);
            Assert.Equal("P002-pooled", reference);
        }

        [Fact]
        public void AggregatedLogWithTimeInformationIsWrittenWithEachKeyedEntryOnce()
        {
            Environment.SetEnvironmentVariable("PMLogFileName", Path.Combine(ToolRunner.NewTempFolder(), "p002.log"));
            ALogManager.DalneNorConfigureLogger();
            var hierarchy = (Hierarchy)log4net.LogManager.GetRepository(typeof(ALogManager).Assembly);
            hierarchy.Root.Level = log4net.Core.Level.All;
            IALog logger = ALogManager.GetLogger(typeof(LoggingTests));

            // The config source, the level "Info", three flags, the "; " separator and the session
            // id are passed exactly as shown. The session id reappears in the written line as
            // [SessionId: P002-aggregate].
            logger.InitializeLogAggregation(ConfigBase.ConfigSource.ConfigurationData, "Info", false, false, true, "; ", "P002-aggregate");
            logger.AggregateKey("user", "alice");
            // Flush writes the aggregate through the logger passed in. The test then expects one
            // line carrying a Duration field and the keyed entry.
            logger.AggregateFlush(logger);

            string file = hierarchy.Root.Appenders.OfType<FileAppender>().First().File;
            string text;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                text = reader.ReadToEnd();
            }
            // Assert.Single returns the one matching line, so the checks that follow look at that
            // line alone; two lines with the session id would fail here.
            string line = Assert.Single(text.Split('\n'), l => l.Contains("[SessionId: P002-aggregate]"));
            Assert.Contains("[Duration: ", line);
            Assert.Contains("{ user: alice }", line);
        }

        [Fact]
        public void RootLevelIsSetInACompactConfigurationAndAgainAfterItsBackupIsRestored()
        {
            string root = ToolRunner.NewTempFolder();
            // LogConfigTopAPI is given the root folder, and the file sits in its Client subfolder.
            // The root element lists appender-ref before level, which is the compact shape the
            // test name refers to.
            string file = Path.Combine(root, "Client", LogConfigRepository.ConfigFileName);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<log4net><root><appender-ref ref=\"File\" /><level value=\"INFO\" /></root></log4net>");
            var api = new LogConfigTopAPI(root);

            // The backup is taken before the first change, so Restore brings back the INFO file.
            // Setting the level after the restore checks that the API still finds the level
            // element in the restored content.
            api.BackupOperation(BackupOperations.Create);
            api.SetRootLogLevel(Level.Debug);
            Assert.Contains("<level value=\"DEBUG\"", File.ReadAllText(file));

            api.BackupOperation(BackupOperations.Restore);
            api.SetRootLogLevel(Level.Warn);
            Assert.Contains("<level value=\"WARN\"", File.ReadAllText(file));
        }
    }
}
