using System;
using System.Collections.Generic;
using System.IO;

namespace IXROREN.neXt.SimConnect
{
    /// <summary>
    /// The IP protocol a settings-driven Open uses.
    /// </summary>
    internal enum IPMode
    {
        IPV4,
        IPV6,
        AUTO
    }

    /// <summary>
    /// Connection settings, read from the settings file SimConnect.cfg beside the library each time
    /// they are asked for. Missing entries, or a missing file, give loopback and SimConnect's usual
    /// port.
    /// </summary>
    internal static class ConnectionSettings
    {
        internal const string FileName = "SimConnect.cfg";

        /// <summary>
        /// Set by SetRuntimeIpType: once a protocol has worked, it stays in use for this process.
        /// </summary>
        private static IPMode? runtimeIPMode;

        private static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // CodeBase is where the library was loaded from, also when it runs from a shadow copy.
            string library = new Uri(typeof(ConnectionSettings).Assembly.CodeBase).LocalPath;
            string path = Path.Combine(Path.GetDirectoryName(library), FileName);
            if (File.Exists(path))
            {
                // Shared for writing, so the file can be edited while connections read it.
                string text;
                using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    text = reader.ReadToEnd();
                }
                foreach (string raw in text.Split('\n'))
                {
                    string line = raw.Split(';')[0].Trim();
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            return values;
        }

        private static string Get(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out string value) && value.Length > 0 ? value : defaultValue;
        }

        internal static bool getUseTCP()
        {
            return bool.TryParse(Get("UseTCP", "false"), out bool useTcp) && useTcp;
        }

        internal static string getIPAddress()
        {
            return Get("Address", "127.0.0.1");
        }

        internal static string getIPv6Address()
        {
            return Get("IPv6Address", "::1");
        }

        internal static int getIPPort()
        {
            return int.Parse(Get("Port", "500"));
        }

        internal static IPMode getCurrentIPMode()
        {
            return runtimeIPMode ?? (IPMode)Enum.Parse(typeof(IPMode), Get("Protocol", "Auto"), true);
        }

        internal static void setRuntimeIPMode(IPMode mode)
        {
            runtimeIPMode = mode;
        }

        internal static string getLocalPipeName()
        {
            return Get("Pipe", null);
        }
    }

    /// <summary>
    /// Constants of the connection.
    /// </summary>
    internal static class neXtConstants
    {
        /// <summary>
        /// Connect to a simulator in the version 1 compatibility mode.
        /// </summary>
        internal static bool v1api = false;

        internal static string SimConnectPort => ConnectionSettings.getIPPort().ToString();

        /// <summary>
        /// Milliseconds a connect may take.
        /// </summary>
        internal static int ConnectTimeout = 5000;
    }
}
