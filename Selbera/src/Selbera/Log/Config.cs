/*
 * Mirrors NLog's rule and configuration types. Each LoggingRule builds its NLog rule when it is
 * constructed and hands level changes straight to it. LoggingConfiguration only collects targets
 * and rules, and turns them into a new NLog configuration in ToNLog. Targets or rules added after
 * ToNLog are not in the configuration it returned.
 */
using System.Collections.Generic;
using Selbera.Log.Targets;

namespace Selbera.Log.Config
{
    /// <summary>Sends the records of the loggers whose names match the pattern to a target, for the levels enabled.</summary>
    public class LoggingRule
    {
        internal readonly NLog.Config.LoggingRule Inner;

        public LoggingRule(string loggerNamePattern, Target target)
        {
            Inner = new NLog.Config.LoggingRule(loggerNamePattern, target.Inner);
        }

        public LoggingRule(string loggerNamePattern, LogLevel minLevel, Target target)
        {
            Inner = new NLog.Config.LoggingRule(loggerNamePattern, minLevel.Level, target.Inner);
        }

        public void EnableLoggingForLevel(LogLevel level)
        {
            Inner.EnableLoggingForLevel(level.Level);
        }
    }

    /// <summary>Targets and rules; put in force by LogManager.Configuration.</summary>
    public class LoggingConfiguration
    {
        private readonly Dictionary<string, Target> targets = new Dictionary<string, Target>();
        private readonly List<LoggingRule> loggingRules = new List<LoggingRule>();

        public IList<LoggingRule> LoggingRules
        {
            // Returns the list itself, so callers add rules through it, and ToNLog keeps their
            // order.
            get { return loggingRules; }
        }

        public void AddTarget(string name, Target target)
        {
            // A second target under the same name replaces the first one.
            targets[name] = target;
        }

        internal NLog.Config.LoggingConfiguration ToNLog()
        {
            NLog.Config.LoggingConfiguration configuration = new NLog.Config.LoggingConfiguration();
            foreach (KeyValuePair<string, Target> target in targets)
            {
                configuration.AddTarget(target.Key, target.Value.Inner);
            }
            foreach (LoggingRule rule in loggingRules)
            {
                // The same NLog rule objects go into every configuration built, so a later
                // EnableLoggingForLevel changes them there too.
                configuration.LoggingRules.Add(rule.Inner);
            }
            return configuration;
        }
    }
}
