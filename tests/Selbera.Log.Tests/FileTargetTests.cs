/*
 * Configures the logging library in code and checks how records are routed. Each level at or above
 * a threshold gets one file target and one single-level rule, and records go through a named
 * logger. Tests configure through Initialize and read files through Read, which flushes first.
 * Dispose clears the static configuration and deletes the temporary directory, so the next test
 * starts with no targets.
 */
using System;
using System.IO;
using Selbera.Log;
using Selbera.Log.Config;
using Selbera.Log.Targets;
using Xunit;

namespace Selbera.Log.Tests
{
    /// <summary>
    /// Configures Selbera.Log the way 006's LogWrapper.Initialize(company, product, logDir, level, 10, 2 MB, Day) does
    /// (one file target and rule per level from the threshold up, the global threshold, one logger) and checks
    /// what lands in the level files.
    /// </summary>
    public class FileTargetTests : IDisposable
    {
        /// <summary>
        /// Each record opens with a line of asterisks and then has one labelled line per field,
        /// which lets tests match on the LogType: and Content: prefixes.
        /// </summary>
        const string LOG_LAYOUT = "****************************************${newline}LogTime:${longdate}${newline}LogType:${level}${newline}" +
               "ComputerInfo:${windows-identity}${newline}ProcessInfo:${processid} | ${processname}${newline}ThreadInfo:${threadid} | ${threadname}${newline}StackTrace:${stacktrace}${newline}" +
               "CallSite:${callsite:className=True:fileName=True:includeSourcePath=False:methodName=True}${newline}" +
               "Content:${message}";

        readonly string root = Path.Combine(Path.GetTempPath(), "slog" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            LogManager.Configuration = null;
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        string LevelFile(LogLevel level)
        {
            // Builds the same fixed path Initialize assigns as FileName, so reads hit exactly the
            // file a target writes.
            return root + "\\Telveria\\Telveria Land\\Logs\\" + level.Name + "_" + DateTime.UtcNow.ToString("yyyy-MM-dd") + ".log";
        }

        Logger Initialize(LogLevel level)
        {
            LogLevel[] levels = new LogLevel[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal };
            LoggingConfiguration configuration = new LoggingConfiguration();
            for (int i = 0; i < levels.Length; i++)
            {
                // CompareTo is positive for levels below the threshold, which are skipped, so an
                // Info threshold yields targets for Info, Warn, Error and Fatal only.
                if (level.CompareTo(levels[i]) > 0) continue;
                FileTarget file = new FileTarget();
                file.Name = levels[i].Name;
                file.MaxArchiveFiles = 10;
                // 2097152 bytes is 2 MB, far more than these few records write.
                file.ArchiveAboveSize = 2097152;
                file.ArchiveEvery = FileArchivePeriod.Day;
                file.FileName = LevelFile(levels[i]);
                file.Layout = LOG_LAYOUT;
                configuration.AddTarget(levels[i].Name + "Log", file);
                LoggingRule rule = new LoggingRule("*", file);
                // The rule enables only this level, so a Warn record cannot reach the Error file
                // even though every rule matches all logger names.
                rule.EnableLoggingForLevel(levels[i]);
                configuration.LoggingRules.Add(rule);
            }
            // The global threshold drops lower-level records before any rule is consulted.
            LogManager.GlobalThreshold = level;
            LogManager.Configuration = configuration;
            return LogManager.GetLogger("torlaRiaApp");
        }

        static string Read(string path)
        {
            NLog.LogManager.Flush();
            // A missing file means the level wrote nothing, which the tests detect through the
            // null return.
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        [Fact]
        public void InfoRecordLandsInTheInfoFileInTheLayout()
        {
            Logger logger = Initialize(LogLevel.Info);
            logger.Info("Initial start Telveria Land......");

            string text = Read(LevelFile(LogLevel.Info));
            Assert.NotNull(text);
            Assert.StartsWith("****************************************", text);
            Assert.Contains("LogType:Info", text);
            Assert.Contains("Content:Initial start Telveria Land......", text);
            Assert.Null(Read(LevelFile(LogLevel.Warn)));
        }

        [Fact]
        public void LevelsBelowTheThresholdAreNotWrittenAndEachLevelHasItsOwnFile()
        {
            Logger logger = Initialize(LogLevel.Info);
            logger.Debug("debug record");
            logger.Warn("warn record");
            logger.ErrorException("error record", new InvalidOperationException("boom"));

            // Debug is below the Info threshold and nothing was logged at Info, so neither file
            // exists.
            Assert.Null(Read(LevelFile(LogLevel.Debug)));
            Assert.Null(Read(LevelFile(LogLevel.Info)));
            Assert.Contains("Content:warn record", Read(LevelFile(LogLevel.Warn)));
            string error = Read(LevelFile(LogLevel.Error));
            Assert.Contains("Content:error record", error);
            Assert.DoesNotContain("warn record", error);
        }
    }
}
