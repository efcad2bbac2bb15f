// Selbera.Log: the logging library of the suite, NLog-shaped. A thin layer that hands every call on to NLog.
using System;

namespace Selbera.Log
{
    /// <summary>A log level (Trace &lt; Debug &lt; Info &lt; Warn &lt; Error &lt; Fatal), ordered like NLog's.</summary>
    public sealed class LogLevel : IComparable
    {
        public static readonly LogLevel Trace = new LogLevel(NLog.LogLevel.Trace);
        public static readonly LogLevel Debug = new LogLevel(NLog.LogLevel.Debug);
        public static readonly LogLevel Info = new LogLevel(NLog.LogLevel.Info);
        public static readonly LogLevel Warn = new LogLevel(NLog.LogLevel.Warn);
        public static readonly LogLevel Error = new LogLevel(NLog.LogLevel.Error);
        public static readonly LogLevel Fatal = new LogLevel(NLog.LogLevel.Fatal);

        internal readonly NLog.LogLevel Level;

        private LogLevel(NLog.LogLevel level)
        {
            Level = level;
        }

        public string Name
        {
            get { return Level.Name; }
        }

        /// <summary>Below zero when this level is lower than obj, above zero when higher.</summary>
        public int CompareTo(object obj)
        {
            LogLevel other = obj as LogLevel;
            return Level.CompareTo(other == null ? null : other.Level);
        }

        public override string ToString()
        {
            return Level.Name;
        }
    }
}
