/*
 * Reads the demand types table into a map from demand type ID to demand group. Only rows with both
 * an ID and a group are queried. Keys compare case-insensitively, so IDs that differ only in case
 * collapse into one entry, and the last row read wins.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Catchment
{

    internal class EpanetDemandWorkspace
    {
        public IFogStructure Structure { get; set; }

        public IDictionary<string, EpanetDemandGroup> GetDemandTypes()
        {
            try
            {
                Dictionary<string, EpanetDemandGroup> result = new Dictionary<string, EpanetDemandGroup>(StringComparer.InvariantCultureIgnoreCase);
                IFogElement eDemandNodeType = this.Structure[EpanetStructureConstants.DemandTypes.ELEMENT_NAME];
                IFogField idField = eDemandNodeType.Fields[EpanetStructureConstants.DemandTypes.DEMAND_TYPE_ID];
                IFogField mainDmdType = eDemandNodeType.Fields[EpanetStructureConstants.DemandTypes.DEMAND_GROUP];
                ESRI.ArcGIS.Geodatabase.IQueryFilter qf = GdbUtils.CreateQueryFilter(
                    string.Empty,
                    string.Format("({0} IS NOT NULL) AND ({1} IS NOT NULL)",
                        idField.ESRIName,
                        mainDmdType.ESRIName));
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(eDemandNodeType.ESRITable, qf, true))
                    foreach (ESRI.ArcGIS.Geodatabase.IRow dmdTypeRow in cursor.Rows)
                    {
                        string dmdTypeID = (string)GdbUtils.GetRowValue(dmdTypeRow, idField.ESRIIndex);
                        // A group that reads as null falls back to EpanetDemandGroup.None.
                        result[dmdTypeID] = eDemandNodeType.GetNullableRowValue<EpanetDemandGroup>(dmdTypeRow, EpanetStructureConstants.DemandTypes.DEMAND_GROUP) ?? EpanetDemandGroup.None;
                    }
                // The filter is released only when the loop ends without an exception.
                CommonUtils.ReleaseComObject(qf);
                return result;
            }
            catch (Exception)
            {
                // The bare throw rethrows the exception unchanged, keeping its original stack
                // trace.
                throw;
            }
        }
    }
}
