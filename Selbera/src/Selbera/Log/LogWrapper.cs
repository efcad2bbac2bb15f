using System;

namespace Selbera.Log
{
    /// <summary>Front end of the library for the callers that log through Selbera.Log.LogWrapper.</summary>
    public static class LogWrapper
    {
        /// <summary>Logs the exception and each inner exception as an error, through the configuration in force.</summary>
        public static void Exception(Exception ex)
        {
            Logger logger = LogManager.GetLogger("Selbera");
            Exception e = ex;
            do
            {
                logger.ErrorException(e.Message + e.StackTrace, e);
                e = e.InnerException;
            } while (e != null);
        }
    }
}
