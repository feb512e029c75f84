/*
 * Writes log lines to Trace, filtered by one shared level threshold. Log checks the level before
 * anything else and calls the message delegate only when the message passes, so costly text is
 * never built for dropped messages. It then applies string.Format when parameters are given and
 * writes one line with local time, level, logger name and any exception. GetLogger builds a new
 * instance on every call and SimpleLogFactory simply forwards to it. The extension methods send
 * Info and Error messages and do nothing on a null logger.
 */
using System;
using System.Diagnostics;

namespace IXROREN.neXt.Logging
{
    /// <summary>
    /// A named logger as an ILogProvider hands it out.
    /// </summary>
    internal delegate bool Logger(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);

    /// <summary>
    /// The library's one logger: writes to System.Diagnostics.Trace and drops messages below
    /// <see cref="MinimumLevel"/> (set through SimConnectManager.SetMinumLogLevel).
    /// </summary>
    internal sealed class LogManager : ILog
    {
        /// <summary>
        /// Static, so changing it changes the filter for every logger at once; a message at exactly
        /// this level still passes, because Log drops only levels below it.
        /// </summary>
        internal static LogLevel MinimumLevel = LogLevel.Info;

        private readonly string name;

        private LogManager(string name)
        {
            this.name = name;
        }

        public static ILog GetLogger(string name)
        {
            return new LogManager(name);
        }

        public bool Log(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            if (logLevel < MinimumLevel || messageFunc == null)
            {
                return false;
            }
            string message = messageFunc();
            // Without parameters the text is written as it is, so braces in a plain message never
            // reach string.Format.
            if (formatParameters != null && formatParameters.Length > 0)
            {
                message = string.Format(message, formatParameters);
            }
            // The exception, when there is one, goes on a new line after the message.
            Trace.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [{logLevel}] {name}: {message}{(exception != null ? Environment.NewLine + exception : "")}");
            return true;
        }
    }

    internal static class SimpleLogFactory
    {
        public static ILog GetLogger(string name)
        {
            return LogManager.GetLogger(name);
        }
    }

    internal static class LogExtensions
    {
        public static void WriteInfo(this ILog log, string message)
        {
            log?.Log(LogLevel.Info, () => message);
        }

        public static void WriteError(this ILog log, string message, Exception exception = null)
        {
            log?.Log(LogLevel.Error, () => message, exception);
        }
    }
}

namespace Logging
{
    /// <summary>
    /// The logger that this version's ILogProvider hands out.
    /// </summary>
    internal delegate bool NMAKMHJECOAPEECGGKICMJNIMCHHBEFPDGAE(IXROREN.neXt.Logging.LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
}
