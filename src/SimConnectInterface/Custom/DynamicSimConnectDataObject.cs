/*
 * Reads and writes one SimConnect data definition through SimConnectDataAPI, and every such call
 * pairs vIXROREN_SC_DYN_DATA.DATA_ID with the base class's UPDATE_DEFINITION_ID. Periodic reads
 * use either a change-only flag or an every-period flag, and they are cancelled through the base
 * RequestID. One-off reads and writes use the same pair, and disposal releases a COM-backed
 * _instance.
 */
using System;
using System.Diagnostics;
using System.Dynamic;
using System.Management;
using System.Runtime.InteropServices;

using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;


namespace IXROREN.neXt.SimConnectInterface.Custom
{
    /// <summary>
    /// DynamicCreate is false here, while the structure variant with the same client data name sets
    /// it to true.
    /// </summary>
    [ClientDataStruct("IXROREN_SC_DYN_DATA", DynamicCreate = false)]
    internal class DynamicSimConnectDataObject : DynamicSimConnectDataBase
    {
        public DynamicSimConnectDataObject() : base() { }

        #region ISimConnectDynamic

        public override uint RequestUpdates(uint objectID, SIMCONNECT_PERIOD updatePeriod, bool onlyIfChanged, uint origin = 0, uint interval = 0, uint limit = 0)
        {
            // CHANGED delivers data only when a value differs from the last delivery, and DEFAULT
            // delivers on every period; origin, interval and limit pass through unchanged.
            if (onlyIfChanged)
            {
                return SimConnectDataAPI.RequestUpdates(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID, objectID, updatePeriod, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, origin, interval, limit);
            }
            else
            {
                return SimConnectDataAPI.RequestUpdates(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID, objectID, updatePeriod, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, origin, interval, limit);
            }
        }
        /// <summary>
        /// Cancels the running request, so no more updates are delivered.
        /// </summary>
        public override void StopUpdates(uint objectID = 0)
        {
            // RequestID comes from the base class; objectID is passed on as given.
            StopUpdates(RequestID, objectID);
        }

        public override void ForceUpdate(uint objectID = 0)
        {
            // A one-off read of the whole definition for the object of the last RequestUpdates;
            // the objectID argument is not used.
            SimConnectDataAPI.RequestData(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID);
        }

        public override void SendUpdate(uint objectID = 0)
        {
            SimConnectDataAPI.SendData(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Only a runtime-callable wrapper is released, and only on explicit disposal;
                    // any exception is logged as a warning, not rethrown.
                    if (_instance!=null && Marshal.IsComObject(_instance))
                        Marshal.ReleaseComObject(_instance);
                }
            }
            catch (Exception Ex)
            {
                Trace.TraceWarning("DynamicSimConnectData::Dispose failed with " + Ex.ToString());
            }
        }
        #endregion


    }
}
