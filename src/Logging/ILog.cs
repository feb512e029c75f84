/*
 * Single logging call taking a level, lazy message factory and optional exception.
 */
using IXROREN.neXt.Logging;
using System;

namespace Logging
{
    interface ILog
    {
        bool Log(LogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }
}
