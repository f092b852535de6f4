using System;
using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Writes each message to standard output as a TeamCity service message, with its status, and
    /// hands it to the NLog logger of its class.
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        private readonly Logger _logger;

        public TeamcityLogger(Logger logger)
        {
            this._logger = logger;
        }

        public void Info(string message)
        {
            this._logger.Info(message);
            Write(message, "NORMAL");
        }

        public void Warning(string message)
        {
            this._logger.Warn(message);
            Write(message, "WARNING");
        }

        public void Error(string message)
        {
            this._logger.Error(message);
            Write(message, "ERROR");
        }

        private static void Write(string message, string status)
        {
            Console.WriteLine($"##teamcity[message text='{Escape(message)}' status='{status}']");
        }

        /// <summary>
        /// TeamCity's escaping: a bar before quotes, brackets and bars, and line breaks as |n and |r.
        /// </summary>
        private static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("|", "||").Replace("'", "|'").Replace("[", "|[").Replace("]", "|]")
                .Replace("\n", "|n").Replace("\r", "|r");
        }
    }
}
