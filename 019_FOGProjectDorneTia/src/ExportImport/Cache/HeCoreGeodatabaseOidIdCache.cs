using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;


namespace FOG.Project.DorneTia.ExportImport.Cache
{
    /// <summary> Caches OIDs with their IDs from all ESRI tables. </summary>
    public abstract class HeCoreGeodatabaseOidIdCache
    {
        /// <summary> Caches elements IDs in given set. </summary>
        /// <remarks> This method caches IDs for given element and stores them into given collection. </remarks>
        /// <param name="element">   The element. </param>
        /// <param name="oidToIdCache"> OID to ID cache. </param>
        protected void CacheElementIdsIntoSet(IFogElement element, Dictionary<int, string> oidToIdCache)
        {
            // Only rows with a non-null ID are read, so the string cast below does not receive
            // DBNull.
            IFogField idField = element.Fields.IDField;
            IQueryFilter filter =
                GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(element, true, false, idField.InternalName),
                    $"{idField.ESRIName} IS NOT NULL");
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, filter, true))
            {
                string id;
                foreach (IRow row in cursor.Rows)
                {
                    id = (string)GdbUtils.GetRowValue(row, idField.ESRIIndex);
                    // Each OID appears once per table; the check keeps a repeat from throwing when
                    // several tables are cached into the same dictionary.
                    if (!oidToIdCache.ContainsKey(row.OID))
                    {
                        oidToIdCache.Add(row.OID, id);
                    }
                }
            }
            // The filter is released after the cursor using it has been disposed.
            CommonUtils.ReleaseComObject(filter);
        }
    }
}
