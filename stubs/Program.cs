// The simulator stand-in as a console program: a plain stand-in for the flight simulator's
// SimConnect server, not the simulator itself.
//   mono SimulatorStandIn.exe <port> [pipe name]
// Listens on 127.0.0.1 and ::1 (and the named pipe when given) until Enter or Ctrl+C, then sends
// QUIT to every client.
using System;
using System.Threading;

namespace SimulatorStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SimulatorStandIn.exe <port> [pipe name]");
                return 2;
            }
            using (var simulator = new Simulator(port, args.Length > 1 ? args[1] : null, Console.Out))
            {
                simulator.Start();
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                // Without a console (stdin at its end) only Ctrl+C or the end of the process stop it.
                new Thread(() => { if (Console.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => simulator.Stop();
                stop.WaitOne();
            }
            return 0;
        }
    }
}
