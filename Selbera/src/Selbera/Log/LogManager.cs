using Selbera.Log.Config;

namespace Selbera.Log
{
    /// <summary>The logging configuration in force and the loggers, kept by NLog's LogManager.</summary>
    public static class LogManager
    {
        private static LoggingConfiguration configuration;

        /// <summary>Events below this level are dropped by every logger.</summary>
        public static LogLevel GlobalThreshold
        {
            get
            {
                NLog.LogLevel level = NLog.LogManager.GlobalThreshold;
                foreach (LogLevel l in new LogLevel[] { LogLevel.Trace, LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal })
                {
                    if (l.Level == level) return l;
                }
                return null;
            }
            set { NLog.LogManager.GlobalThreshold = value.Level; }
        }

        /// <summary>Setting it puts its targets and rules in force.</summary>
        public static LoggingConfiguration Configuration
        {
            get { return configuration; }
            set
            {
                configuration = value;
                NLog.LogManager.Configuration = value == null ? null : value.ToNLog();
            }
        }

        public static Logger GetLogger(string name)
        {
            return new Logger(NLog.LogManager.GetLogger(name));
        }
    }
}
