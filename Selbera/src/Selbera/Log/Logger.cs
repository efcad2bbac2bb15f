/*
 * Wraps one NLog logger and passes each call unchanged to the matching NLog method, so level
 * filtering and routing happen in NLog under the configuration in force.
 */
using System;

namespace Selbera.Log
{
    /// <summary>A named logger; each call is handed on to the NLog logger of the same name.</summary>
    public class Logger
    {
        private readonly NLog.Logger logger;

        internal Logger(NLog.Logger logger)
        {
            this.logger = logger;
        }

        public void Trace(string message)
        {
            logger.Trace(message);
        }

        public void Debug(string message)
        {
            logger.Debug(message);
        }

        public void Info(string message)
        {
            logger.Info(message);
        }

        public void Warn(string message)
        {
            logger.Warn(message);
        }

        public void ErrorException(string message, Exception exception)
        {
            // NLog's overload takes the exception first, so the arguments are swapped here.
            logger.Error(exception, message);
        }

        public void Fatal(object value)
        {
            logger.Fatal(value);
        }
    }
}
