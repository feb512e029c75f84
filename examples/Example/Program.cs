// Connects to a running simulator (or the stand-in), reads PLANE ALTITUDE through a dynamic data
// object, writes a new altitude and prints the updates it receives, then sends an event and prints
// what comes back.
//   mono Example.exe [host] [port]
using System;
using System.Threading;
using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;

internal static class Program
{
    private static int Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "127.0.0.1";
        int port = args.Length > 1 ? int.Parse(args[1]) : 5000;

        ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
        var opened = new ManualResetEvent(false);
        sc.OnRecvOpen += (s, d) => { Console.WriteLine($"connected to {d.ApplicationName}, SimConnect {d.SimConnectVersion}"); opened.Set(); };
        sc.OnRecvException += (s, d) => Console.WriteLine($"the simulator rejected packet {d.dwSendID}: exception {d.dwException}");
        sc.Open("Example", host, port);
        if (!opened.WaitOne(5000))
        {
            Console.WriteLine("no answer from the simulator");
            return 1;
        }

        ISimConnectDynamic aircraft = SimConnectManager.CreateSimConnectDataObject();
        aircraft.AddDataItem("PLANE ALTITUDE", "altitude", "feet");
        sc.RegisterDynamicObject(aircraft);
        var changed = new AutoResetEvent(false);
        aircraft.ValueChanged += (s, e) => { Console.WriteLine($"{e.Name}: {e.OldValue ?? "-"} -> {e.NewValue}"); changed.Set(); };
        aircraft.RequestUpdates();
        changed.WaitOne(5000);

        double altitude = (double)aircraft.GetValue("PLANE ALTITUDE");
        Console.WriteLine($"writing PLANE ALTITUDE {altitude + 1000}");
        aircraft.SetValue("PLANE ALTITUDE", altitude + 1000);
        aircraft.SendUpdate();
        changed.WaitOne(5000);

        // The simulator tells subscribers of its Pause event when a client pauses it.
        var paused = new ManualResetEvent(false);
        sc.OnRecvEvent += (s, d) => { Console.WriteLine($"event {d.uEventID}: pause {(d.dwData == 1 ? "on" : "off")}"); paused.Set(); };
        sc.SubscribeToSystemEvent("Pause");
        Console.WriteLine("sending PAUSE_TOGGLE");
        sc.TransmitClientEventToUser("PAUSE_TOGGLE");
        paused.WaitOne(5000);

        sc.Close();
        Console.WriteLine("closed");
        return 0;
    }
}
