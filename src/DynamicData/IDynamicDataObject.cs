/*
 * Contract for a SimConnect data object: it is registered with request, define and object ids, fed
 * incoming data events, and read or written by short index.
 */
using IXROREN.neXt.SimConnect.Interfaces;
using System;

namespace DynamicData
{
    interface IDynamicDataObject : ISimConnectDynamic, IDisposable
    {
        #region Methods

        void Register(uint requestId, uint defineId, uint objectId);

        void ProcessData(ISimConnectDataEventArgs eventArgs);

        #endregion

        #region Properties

        string GetName();

        #endregion

        IDynamicSimConnectDataItem SetValue(short index, object value);

        object GetValue(short index);
    }
}
