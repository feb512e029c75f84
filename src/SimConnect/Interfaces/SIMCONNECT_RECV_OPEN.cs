/*
 * Stores the application and SimConnect version parts as separate integers and joins each set of
 * four into a System.Version when read.
 */
using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
	public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV
	{
		public string ApplicationName;

		public int dwApplicationVersionMajor;

		public int dwApplicationVersionMinor;

		public int dwApplicationBuildMajor;

		public int dwApplicationBuildMinor;

		public int dwSimConnectVersionMajor;

		public int dwSimConnectVersionMinor;

		public int dwSimConnectBuildMajor;

		public int dwSimConnectBuildMinor;

		public uint dwReserved1;

		public uint dwReserved2;

		/// <summary>
		/// Builds a new Version on each read, with build major and minor becoming Build and
		/// Revision, so parts 10, 0, 61355, 0 give 10.0.61355.0; a negative part makes the
		/// constructor throw.
		/// </summary>
		public Version ApplicationVersion
		{
			get
			{
				return new Version(dwApplicationVersionMajor, dwApplicationVersionMinor, dwApplicationBuildMajor, dwApplicationBuildMinor);
			}
		}

		public Version SimConnectVersion
		{
			get
			{
				return new Version(dwSimConnectVersionMajor, dwSimConnectVersionMinor, dwSimConnectBuildMajor, dwSimConnectBuildMinor);
			}
		}
	}
}
