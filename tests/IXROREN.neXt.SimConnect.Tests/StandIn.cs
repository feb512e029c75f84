using System;
using System.IO;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using SimulatorStandIn;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// The simulator stand-in started in-process on a free port, and connections to it.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Milliseconds a test waits for an answer: long enough for a busy machine.
        /// </summary>
        public const int Timeout = 10000;

        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter writer;

        public StandIn(string pipeName = null)
        {
            // The stand-in prints while holding its writer, so reading under it sees whole lines.
            writer = TextWriter.Synchronized(output);
            Simulator = new Simulator(0, pipeName, writer);
            Simulator.Start();
        }

        public Simulator Simulator { get; }

        public int Port => Simulator.Port;

        public string Output
        {
            get { lock (writer) return output.ToString(); }
        }

        /// <summary>
        /// A connection opened on 127.0.0.1, once its OPEN has arrived.
        /// </summary>
        public ISimConnect Connect(string appName = "test")
        {
            ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
            var opened = new ManualResetEventSlim();
            sc.OnRecvOpen += (s, d) => opened.Set();
            sc.Open(appName, "127.0.0.1", Port);
            Assert.True(opened.Wait(Timeout), "no OPEN");
            return sc;
        }

        public void Dispose()
        {
            Simulator.Dispose();
        }

        /// <summary>
        /// Returns once the stand-in has handled every packet the connection sent so far: it
        /// answers a system state request only after them.
        /// </summary>
        public static void Sync(ISimConnect sc)
        {
            uint requestID = SimConnectManager.GetRequestID();
            var answered = new ManualResetEventSlim();
            RecvSystemStateEventHandler handler = (s, d) => { if (d.dwRequestID == requestID) answered.Set(); };
            sc.OnRecvSystemState += handler;
            sc.RequestSystemState(requestID, "Sim");
            Assert.True(answered.Wait(Timeout), "no answer");
            sc.OnRecvSystemState -= handler;
        }

        /// <summary>
        /// Waits until the condition holds, at most Timeout milliseconds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, Timeout);
        }
    }
}
