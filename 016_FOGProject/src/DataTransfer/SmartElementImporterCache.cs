/*
 * Keeps lookups of existing elements by id string for use during import. The generic base stores
 * items in a dictionary, offers adding, lookup and enumeration over the values, and leaves filling
 * to Cache. ManholeSmartImporterCache fills it from the structure's manholes with their ids and
 * X/Y coordinates, so Structure must be set before Cache is called.
 */
using System.Collections.Generic;
using System.Collections;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DataTransfer
{
    public abstract class SmartElementImporterCache<T> : IEnumerable<T> where T : class
    {
        protected Dictionary<string, T> m_items;

        protected SmartElementImporterCache()
        {
            m_items = new Dictionary<string, T>();
        }

        public void Add(string id, T item)
        {
            // Dictionary.Add throws on a duplicate or null id, unlike Cache, which skips ids
            // already present.
            m_items.Add(id, item);
        }

        public bool ContainsId(string id)
        {
            return m_items.ContainsKey(id);
        }

        /// <summary>
        /// Returns null for a null or empty id, or for an unknown id, instead of throwing; the
        /// class constraint on T makes default(T) null.
        /// </summary>
        public T TryGet(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return default(T);
            }

            T item;
            m_items.TryGetValue(id, out item);
            return item;
        }

        public IFogStructure Structure { get; set; }

        public abstract void Cache();

        #region Implementation of IEnumerable

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates only the stored values, in the dictionary's order, which is not
            // guaranteed.
            return m_items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    public class ManholeSmartImporterCache : SmartElementImporterCache<ImportManholeInfo>
    {
        public override void Cache()
        {
            IFogElement existingManholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogField idField = existingManholes.Fields.IDField;
            IFogField xField = existingManholes.Fields[StructureConstants.Manholes.X_COORD];
            IFogField yField = existingManholes.Fields[StructureConstants.Manholes.Y_COORD];
            // Asks the workspace for its SQL name of the character-length function, which the
            // where clause below uses.
            string isNullFunctionName = ((ISQLSyntax)existingManholes.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);

            // Fetches only the id and coordinate fields, and only rows whose id is not null and
            // has a length above zero, so rows with a null id are filtered out by the database
            // itself.
            var queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(existingManholes, true, true, idField.InternalName, xField.InternalName, yField.InternalName),
                string.Format("{0} IS NOT NULL AND {1}({0})>0", idField.ESRIName, isNullFunctionName));

            using (FOGCursor manholesCursor = FOGCursor.MakeSearchCursor(existingManholes.ESRIFeatureClass, queryFilter, true))
            {
                object notNullX, notNullY, notEmptyManholeId;
                foreach (IRow manholesRow in manholesCursor.Rows)
                {
                    notEmptyManholeId = GdbUtils.GetRowValue(manholesRow, idField.ESRIIndex);

                    notNullX = GdbUtils.GetRowValue(manholesRow, xField.ESRIIndex);
                    notNullY = GdbUtils.GetRowValue(manholesRow, yField.ESRIIndex);

                    // Rows with a null X or Y are left out, and when an id repeats, only the first
                    // row read is kept.
                    if (!m_items.ContainsKey((string)notEmptyManholeId) && notNullX != null && notNullY != null)
                    {
                        m_items.Add((string)notEmptyManholeId, new ImportManholeInfo((string)notEmptyManholeId, (double)notNullX, (double)notNullY));
                    }
                }
            }
            // The query filter is a COM object and is released explicitly once the cursor has been
            // disposed.
            CommonUtils.ReleaseComObject(queryFilter);
        }
    }
}
