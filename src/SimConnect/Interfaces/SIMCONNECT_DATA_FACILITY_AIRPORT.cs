namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// Airport Datenstruktur
    /// </summary>
    public class SIMCONNECT_DATA_FACILITY_AIRPORT
    {
        /// <summary>
        /// ICAO Id
        /// </summary>
        public string Icao;
        /// <summary>
        /// Airport Latitude
        /// </summary>
        public double Latitude;
        /// <summary>
        /// Airport Longitude
        /// </summary>
        public double Longitude;
        /// <summary>
        /// Airport Altitude
        /// </summary>
        public double Altitude;
    }

}
