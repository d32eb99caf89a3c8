/*
 * Thin static wrapper that sends debug, info and error messages to one log4net logger named
 * time.track.
 */
using System;
using log4net;

namespace time.track.utils.Shared
{
    /// <summary>
    /// Registo (log4net) da biblioteca
    /// </summary>
    public static class Log
    {
        private static readonly ILog _logger = LogManager.GetLogger("time.track");

        public static void Debug(string message)
        {
            _logger.Debug(message);
        }

        public static void Info(string message)
        {
            _logger.Info(message);
        }

        public static void Error(string message, Exception ex = null)
        {
            // ex may be null, and then only the message is logged.
            _logger.Error(message, ex);
        }
    }
}
