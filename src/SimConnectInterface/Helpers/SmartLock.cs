using System;
using System.Threading;
using IXROREN.neXt.Logging;
namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    internal class SmartLock
    {
        public SmartLock()
        {
        }
        public SmartLock(string name)
        {
        }
        /// <summary>
        /// The logger and the duration limit are static, so all SmartLock instances share them.
        /// </summary>
        private static ILog _logger;
        private object _lock;
        private string _name;
        private string _invokingMethod;
        private static int _maxLockDuration;
        /// <summary>
        /// Static entry point that runs func and returns its result, without needing a SmartLock
        /// instance.
        /// </summary>
        public static TOut FuncInvoke<TOut>(Func<TOut> func)
        {
            return default;
        }
        public TOut Lock<TOut>(Func<TOut> action)
        {
            return default;
        }
        public void Lock(Action action)
        {
        }
        private void LogEnter()
        {
        }
        private string GetLockText()
        {
            return null;
        }
        private void LogExit()
        {
        }
        static SmartLock()
        {
            SmartLock._logger = SimpleLogFactory.GetLogger("");
            // The same time limit of 5000 applies to every lock, whatever its name.
            SmartLock._maxLockDuration = 5000;
        }
    }
}
