using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.ExportImport.Cache
{
    /// <summary> Caches IDs with their object IDs from all ESRI tables. </summary>
    public abstract class HeCoreGeodatabaseIdOidCache
    {
        /// <summary> Caches elements IDs in given set. </summary>
        /// <remarks> This method caches IDs for given element and stores them into given collection. </remarks>
        /// <param name="element">   The element. </param>
        /// <param name="idToOidCache"> ID to OID cache. </param>
        protected void CacheElementIdsIntoSet(IFogElement element, Dictionary<string, int> idToOidCache)
        {
            // Only rows whose ID is not null are read, so the cast below never meets a database
            // null.
            IFogField idField = element.Fields.IDField;
            IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(element, true, false, idField.InternalName),
                $"{idField.ESRIName} IS NOT NULL");
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, filter, true))
            {
                string id;
                foreach (IRow row in cursor.Rows)
                {
                    id = (string)GdbUtils.GetRowValue(row, idField.ESRIIndex);
                    // When IDs repeat, the first row read keeps its OID and later duplicates are
                    // skipped without an error.
                    if (!idToOidCache.ContainsKey(id))
                    {
                        idToOidCache.Add(id, row.OID);
                    }
                }
            }
            // The filter is released only after the cursor has been disposed.
            CommonUtils.ReleaseComObject(filter);
        }
    }
}
