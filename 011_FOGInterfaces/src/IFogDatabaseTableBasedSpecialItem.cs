using System;

namespace FOG.Interfaces
{
    // NOTE: ANTIPATTERN: Clashing terms used in context dependent ways:
    // Base FOG table row - fields that are common to all FOG tables (OID, Name, Type, Description)
    // Special object table row - object that contains one of special table row types - site module is example
    // Special item table row - object that is in special object table - site module is example, roughness - not. Change?
    public interface IFogDatabaseTableBasedSpecialItem : 
        IFogTableBasedSpecialItem, IFogVisualSpecialObject, IFogDoubleFormater, 
        IFogParameter, IFogParameterBuffer, IFogRowProvider, 
        IDistinguishable, IRenamable
    {
        /// <summary>
        /// This is just OID, but for more strict typing.
        /// Be careful - this OID is not used as ID by layers.
        /// It is like local table identifier, that is used only in internal
        /// comparisons on the same table.
        /// </summary>
        int OID { get; }
    }
}
