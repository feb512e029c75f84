/*
 * Lists ten modes valued 0 to 9 in declared order; NONE is 0, the default.
 */
using System.IO.Compression;
namespace IXROREN.neXt.SimConnect.Interfaces
{
	public enum SimConnectMode
    {
		NONE,
		FSX,
		FSXSE,
		P3D2,
		P3D3,
        FSW,
        XPLANE,
        DCS,
        P3D4,
        FSX_COMPAT
	}
}
