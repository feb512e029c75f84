/*
 * Wraps a re-entrant Monitor lock that times how long the outermost holder keeps it and logs a
 * warning past 5000 ms. Lock enters the monitor, records the entry time and the calling method's
 * name, and runs the delegate. In a finally block it updates the timing before releasing the lock.
 * As a result, the depth and timing fields change only while the lock is held.
 */
using System;
using System.Threading;
using IXROREN.neXt.Logging;
namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    internal class SmartLock
    {
        public SmartLock() : this(nameof(SmartLock))
        {
        }
        public SmartLock(string name)
        {
            _lock = new object();
            _name = name;
        }
        /// <summary>
        /// True while the calling thread holds this lock.
        /// </summary>
        public bool IsLocked => Monitor.IsEntered(_lock);
        private long _enteredTicks;
        /// <summary>
        /// Nesting depth of the current holder; zero when the lock is free.
        /// </summary>
        private int _depth;
        private static ILog _logger;
        private object _lock;
        private string _name;
        private string _invokingMethod;
        private static int _maxLockDuration;
        public static TOut FuncInvoke<TOut>(Func<TOut> func)
        {
            return func();
        }
        public TOut Lock<TOut>(Func<TOut> action)
        {
            Monitor.Enter(_lock);
            try
            {
                LogEnter();
                return action();
            }
            finally
            {
                // Runs before Monitor.Exit, so the depth and timing fields are still updated under
                // the lock, even when the delegate throws.
                LogExit();
                Monitor.Exit(_lock);
            }
        }
        public void Lock(Action action)
        {
            Lock(() => { action(); return true; });
        }
        private void LogEnter()
        {
            // Only the outermost entry of a re-entered lock is timed.
            if (_depth++ == 0)
            {
                _enteredTicks = Environment.TickCount;
                // Frame 3 skips LogEnter and both Lock overloads, so for a call through
                // Lock(Action) it names the method that asked for the lock.
                _invokingMethod = new System.Diagnostics.StackTrace().GetFrame(3)?.GetMethod()?.Name;
            }
        }
        private string GetLockText()
        {
            return $"lock {_name} taken by {_invokingMethod}";
        }
        private void LogExit()
        {
            if (--_depth == 0)
            {
                long held = Environment.TickCount - _enteredTicks;
                if (held > _maxLockDuration)
                {
                    _logger.Log(LogLevel.Warn, () => $"{GetLockText()} was held {held} ms");
                }
            }
        }
        static SmartLock()
        {
            SmartLock._logger = SimpleLogFactory.GetLogger("");
            SmartLock._maxLockDuration = 5000;
        }
    }
}
