using System;

namespace IXROREN.neXt.SimConnectInterface.Helpers
{
    /// <summary>
    /// Runs work for the dynamic data objects.
    /// </summary>
    internal static class ThreadManager
    {
        /// <summary>
        /// Runs the action on the calling thread and returns when it is done.
        /// </summary>
        public static void InvokeSync(Action action)
        {
            action();
        }
    }
}
