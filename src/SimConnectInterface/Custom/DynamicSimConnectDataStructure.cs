/*
 * Binds a dynamic object to SimConnect through SimConnectDataAPI, registered with DynamicCreate =
 * true. Each call into SimConnectDataAPI pairs vIXROREN_SC_DYN_DATA.DATA_ID with the base
 * UPDATE_DEFINITION_ID. It also keeps a thread-safe record that maps each request ID returned by
 * RequestUpdates to the definition ID that request used. StopUpdates cancels by the base
 * RequestID, Clone defers to the base class, and Dispose releases a COM-backed _instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Management;
using System.Runtime.InteropServices;

using IXROREN.neXt.SimConnect;
using IXROREN.neXt.SimConnect.Interfaces;


namespace IXROREN.neXt.SimConnectInterface.Custom
{
    [ClientDataStruct("IXROREN_SC_DYN_DATA", DynamicCreate = true)]
    internal class DynamicSimConnectDataStructure : DynamicSimConnectDataBase
    {
        /// <summary>
        /// Keyed by request ID, with the UPDATE_DEFINITION_ID current at request time as the value;
        /// the concurrent dictionary tolerates RequestUpdates being called from several threads.
        /// </summary>
        private ConcurrentDictionary<uint, uint> mapRequestIDtoUpdateDefinitionID = new ConcurrentDictionary<uint, uint>();

        public DynamicSimConnectDataStructure() : base() { }

        #region ISimConnectDynamic

        /// <summary>
        /// objectID is ignored, so the read is built from the definition alone.
        /// </summary>
        public override void ForceUpdate(uint objectID = 0)
        {
            SimConnectDataAPI.RequestData(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID);
        }
        /// <summary>
        /// With all defaults this asks for object 0 on every simulation frame, delivering only
        /// changed data.
        /// </summary>
        public override uint RequestUpdates(uint objectID = 0, SIMCONNECT_PERIOD updatePeriod = SIMCONNECT_PERIOD.SIM_FRAME, bool onlyIfChanged = true, uint origin = 0, uint interval = 0, uint limit = 0)
        {
            uint requestUpdateID;
            
            if (onlyIfChanged)
            {
                requestUpdateID = SimConnectDataAPI.RequestUpdates(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID, objectID, updatePeriod, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, origin, interval, limit);
            }
            else
            {
                requestUpdateID = SimConnectDataAPI.RequestUpdates(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID, objectID, updatePeriod, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, origin, interval, limit);
            }
            // If SimConnectDataAPI returns an ID already present, TryAdd keeps the first entry, so
            // the later definition ID for that request ID is not recorded.
            mapRequestIDtoUpdateDefinitionID.TryAdd(requestUpdateID, UPDATE_DEFINITION_ID);
            return requestUpdateID;
        }
        public override void SendUpdate(uint objectID = 0)
        {
            SimConnectDataAPI.SendData(this, vIXROREN_SC_DYN_DATA.DATA_ID, UPDATE_DEFINITION_ID);
        }
        /// <summary>
        /// Cancels the running request; the map entries are not removed, so recorded request IDs
        /// stay for the object's lifetime.
        /// </summary>
        public override void StopUpdates(uint objectID = 0)
        {
            StopUpdates(RequestID, objectID);
        }
        /// <summary>
        /// Returns a new object bound to the same connection and definition, as the base class
        /// makes it; it shares no items, state or request map with this one.
        /// </summary>
        public override ISimConnectDynamic Clone()
        {
            return base.Clone();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Release happens only on explicit disposal and only for a COM wrapper;
                    // failures become trace warnings instead of exceptions.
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
