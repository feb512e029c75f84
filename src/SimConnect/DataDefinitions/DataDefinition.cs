/*
 * Holds one definition's members, target object, definition and request ids, registration flag and
 * data type.
 */
namespace IXROREN.neXt.SimConnect.DataDefinitions
{
    using System;
    using System.Collections.Generic;

    internal class DataDefinition
    {
        public List<DataMember> Members;
        public object Target;
        public uint DefinitionId;
        public uint RequestId;
        public bool IsRegistered;
        public Type DataType;
    }
}
