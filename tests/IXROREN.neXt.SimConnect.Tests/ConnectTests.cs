using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXROREN.neXt.SimConnect.Interfaces;
using IXROREN.neXt.SimConnectInterface.Custom;
using Xunit;

namespace IXROREN.neXt.SimConnect.Tests
{
    /// <summary>
    /// Job 1: connect, receive OPEN, close; QUIT, refused connections and EXCEPTION replies.
    /// </summary>
    public class ConnectTests
    {
        [Fact]
        public void OpenReceivesTheSimulatorsVersionsAndCloseEndsTheConnection()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
                SIMCONNECT_RECV_OPEN open = null;
                // The handler only stores the reply, and the test polls for it. The check
                // therefore still holds if the reply arrives on another thread after Open has
                // returned.
                sc.OnRecvOpen += (s, d) => open = d;
                sc.Open("Versions", "127.0.0.1", standIn.Port);
                Assert.True(StandIn.WaitFor(() => open != null));
                Assert.Equal("SimConnect stand-in", open.ApplicationName);
                Assert.Equal(new Version(10, 0, 61259, 0), open.SimConnectVersion);
                Assert.Equal(new Version(10, 0, 61637, 0), open.ApplicationVersion);
                Assert.True(sc.IsConnected);
                Assert.Equal(SimConnectMode.FSX, sc.Mode);
                Assert.Contains("opened as \"Versions\" (SimConnect 10.0.61259.0)", standIn.Output);

                ISimConnect other = standIn.Connect();
                Assert.NotEqual(sc.InstanceID, other.InstanceID);

                sc.Close();
                Assert.False(sc.IsConnected);
                // The count falls from 2 to 1, because the second connection is still open.
                Assert.True(StandIn.WaitFor(() => standIn.Simulator.ClientCount == 1));
                Assert.Contains("(Versions) left: closed", standIn.Output);
                // Closed: the native calls send nothing more.
                Assert.Equal(0, sc.TransmitClientEvent(0, 1, 0u, 1u));
                other.Close();
            }
        }

        [Fact]
        public void EveryOpenOverloadConnects()
        {
            string pipe = "standin-" + Guid.NewGuid().ToString("N");
            using (var standIn = new StandIn(pipe))
            {
                // Connects with one overload and requires IsConnected as soon as the call returns
                // and the OPEN reply within StandIn.Timeout. It then closes, so that the next
                // overload starts from a closed connection.
                Action<Action<ISimConnect>> open = how =>
                {
                    ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
                    var opened = new ManualResetEventSlim();
                    sc.OnRecvOpen += (s, d) => opened.Set();
                    how(sc);
                    Assert.True(sc.IsConnected);
                    Assert.True(opened.Wait(StandIn.Timeout));
                    sc.Close();
                };
                open(sc => sc.Open("v6", "::1", standIn.Port, true));
                open(sc => sc.Open("v4", "127.0.0.1", standIn.Port, false));
                // The pipe overload takes an empty host and the pipe name instead of an address
                // and port.
                open(sc => sc.Open("pipe", "", pipe));

                WithSettings($"[SimConnect]\nProtocol=IPv4\nAddress=127.0.0.1\nPort={standIn.Port}\n", () => open(sc => sc.Open("settings")));

                Assert.Contains("\"v6\"", standIn.Output);
                Assert.Contains("\"pipe\"", standIn.Output);
                Assert.Contains("\"settings\"", standIn.Output);
            }
        }

        [Fact]
        public void AutoSettingsAndReopeningKeepExactlyOneConnection()
        {
            string pipe = "standin-" + Guid.NewGuid().ToString("N");
            using (var standIn = new StandIn(pipe))
            {
                ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
                int opens = 0;
                Exception error = null;
                sc.OnRecvOpen += (s, d) => Interlocked.Increment(ref opens);
                sc.OnNetworkError += (s, e) => error = e;
                Action<Action> open = how =>
                {
                    // opens is raised with Interlocked because the handler may run on another
                    // thread than the test.
                    int before = opens;
                    how();
                    Assert.True(StandIn.WaitFor(() => opens == before + 1));
                    StandIn.Sync(sc);
                    Assert.True(StandIn.WaitFor(() => standIn.Simulator.ClientCount == 1));
                    Assert.True(sc.IsConnected);
                };
                WithSettings($"[SimConnect]\nProtocol=Auto\nAddress=127.0.0.1\nIPv6Address=::1\nPort={standIn.Port}\n", () => open(() => sc.Open("auto")));
                // With Auto and both addresses set, the connection came over IPv6, and no IPv4
                // connection was made alongside it.
                Assert.Contains("connected from [::1]", standIn.Output);
                Assert.DoesNotContain("connected from 127.0.0.1", standIn.Output);
                open(() => sc.Open("v4", "127.0.0.1", standIn.Port, false));
                open(() => sc.Open("v4", "127.0.0.1", standIn.Port, false));
                sc.Close();
                open(() => sc.Open("v4", "127.0.0.1", standIn.Port, false));
                open(() => sc.Open("pipe", "", pipe));
                // None of the reopenings, each closing an open connection, may raise
                // OnNetworkError.
                Assert.Null(error);
                sc.Close();
            }
        }

        /// <summary>
        /// Runs action with the settings file holding text. The file is replaced whole, so that
        /// connections opening in other tests never read half of it.
        /// </summary>
        private static void WithSettings(string text, Action action)
        {
            // The settings file sits beside the library's assembly. CodeBase is a URI, so
            // LocalPath turns it into a file path.
            string cfg = Path.Combine(Path.GetDirectoryName(new Uri(typeof(SimConnectManager).Assembly.CodeBase).LocalPath), "SimConnect.cfg");
            // The file must already exist: ReadAllText throws if it is missing, and File.Replace
            // needs a destination to replace.
            string saved = File.ReadAllText(cfg);
            Action<string> replace = t =>
            {
                // Each write goes to a new file with a unique name, and File.Replace then swaps it
                // in. The null argument means no backup copy is kept.
                string written = cfg + "." + Guid.NewGuid().ToString("N");
                File.WriteAllText(written, t);
                File.Replace(written, cfg, null);
            };
            try
            {
                replace(text);
                action();
            }
            finally
            {
                // Runs even when the action throws, so a failing test does not leave its settings
                // behind for the others.
                replace(saved);
            }
        }

        [Fact]
        public void RefusedConnectionRaisesOpenFailedAndThrows()
        {
            // Binding to port 0 picks a free port, and stopping the listener leaves nothing there,
            // so a connect to that port is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            ISimConnect sc = SimConnectManager.CreateSimConnectConnectionObject();
            Exception failed = null;
            sc.OnOpenFailed += (s, e) => failed = e;
            var thrown = Assert.Throws<SimConnectException>(() => sc.Open("refused", "127.0.0.1", port));
            Assert.NotNull(failed);
            // The exception passed to OnOpenFailed must be the very object the thrown
            // SimConnectException wraps.
            Assert.Same(failed, thrown.InnerException);
            Assert.StartsWith("Could not open", thrown.ErrorMsg);
            Assert.False(sc.IsConnected);

            // Settings that ask for IPv6 alone report its failure too.
            WithSettings($"[SimConnect]\nProtocol=IPv6\nIPv6Address=::1\nPort={port}\n", () => Assert.Throws<SimConnectException>(() => sc.Open("refused")));
        }

        [Fact]
        public void StoppingTheSimulatorSendsQuit()
        {
            var standIn = new StandIn();
            ISimConnect sc = standIn.Connect();
            var quit = new ManualResetEventSlim();
            sc.OnRecvQuit += (s, d) => quit.Set();
            standIn.Dispose();
            Assert.True(quit.Wait(StandIn.Timeout));
            Assert.True(StandIn.WaitFor(() => !sc.IsConnected));
        }

        [Fact]
        public void RejectedPacketComesBackAsExceptionNamingIt()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                SIMCONNECT_RECV_EXCEPTION exception = null;
                sc.OnRecvException += (s, d) => exception = d;
                Assert.Equal(0, sc.MapClientEventToSimEvent(7, "PAUSE_ON"));
                Assert.Equal(0, sc.MapClientEventToSimEvent(7, "PAUSE_OFF"));
                int sendId = ((SimConnectInterface.SimConnect)sc).LastSentPacketID;
                Assert.True(StandIn.WaitFor(() => exception != null));
                Assert.Equal(9u, exception.dwException);
                Assert.Equal((uint)sendId, exception.dwSendID);
                Assert.Equal("MapClientEventToSimEvent", PacketLogger.GetPacketName(exception.dwSendID));
                sc.Close();
            }
        }

        [Fact]
        public void PacketLargerThanTheMaximumIsNotSent()
        {
            using (var standIn = new StandIn())
            {
                var sc = (SimConnectInterface.SimConnect)standIn.Connect();
                int last = sc.LastSentPacketID;
                // A text as long as the maximum packet size, plus its header and other fields,
                // goes over the limit. So Text returns a negative value, and the unchanged
                // LastSentPacketID shows that nothing went out.
                Assert.True(sc.Text(SIMCONNECT_TEXT_TYPE.PRINT_RED, 1, 1, new string('x', SimConnectManager.GetMaxPacketSize())) < 0);
                Assert.Equal(last, sc.LastSentPacketID);
                sc.Close();
            }
        }

        [Fact]
        public void BrokenStreamRaisesNetworkError()
        {
            using (var standIn = new StandIn())
            {
                ISimConnect sc = standIn.Connect();
                Exception error = null;
                sc.OnNetworkError += (s, e) => error = e;
                int size = SimConnectManager.GetMaxPacketSize();
                try
                {
                    // The stand-in drops a client that sends a packet of more than 1 MiB.
                    SimConnectManager.SetMaxPacketize(4 << 20);
                    sc.Text(SIMCONNECT_TEXT_TYPE.PRINT_RED, 1, 1, new string('x', 2 << 20));
                }
                finally
                {
                    // Restoring the old limit keeps other tests at the default, even if Text
                    // throws.
                    SimConnectManager.SetMaxPacketize(size);
                }
                Assert.True(StandIn.WaitFor(() => error != null));
                Assert.False(sc.IsConnected);
            }
        }
    }
}
