/*
 * Collects distinct string values of a FOG element's ID field from the element's feature class,
 * for subclasses built around an export/import structure. Each overload builds or takes a query
 * filter and opens a search cursor on the element's feature class. It reads the ID column by its
 * ESRI index and releases the filter afterwards. One overload adds to a set the caller owns, so
 * several elements can fill one set; the others return a new set, optionally limited to candidate
 * IDs.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.ExportImport
{
    public abstract class FogGeodatabaseCache
    {
        protected FogGeodatabaseCache(IFogStructure structure)
        {
            Structure = structure;
        }

        /// <summary>
        /// Represents export/import FOG structure
        /// <para />May not be null.
        /// </summary>
        protected IFogStructure Structure { get; private set; }

        /// <summary>
        /// Takes all element ``Id``s and pour them into the <paramref name="ids"/>.
        /// </summary>
        protected void CacheElementIdsIntoSet(IFogElement element, HashSet<string> ids)
        {
            // Only the ID column is requested, and only rows whose ID is not null, so every value
            // added is a stored ID.
            var filter = GdbUtils.CreateQueryFilter(element.Fields.IDField.ESRIName,
                FogQueryConstructor.FieldIsNotNull(element.Fields.IDField.ESRIName));
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter))
            {
                var idField = element.Fields.IDField;
                var uniqueIdFeatures = cursor.Rows;
                foreach (var uniqueIdRow in uniqueIdFeatures)
                {
                    // The set keeps each ID once, even if it was already collected from another
                    // row or element.
                    var uniqueId = (string)GdbUtils.GetRowValue(uniqueIdRow, idField.ESRIIndex);
                    if (!ids.Contains(uniqueId))
                    {
                        ids.Add(uniqueId);
                    }
                }
            }

            // The filter is released only after the using block has disposed the cursor built on
            // it.
            CommonUtils.ReleaseComObject(filter);
        }

        /// <summary>
        /// Choices unique ``Id``s from <paramref name="element" /> by <paramref name="potentialIds"/>.
        /// </summary>
        protected HashSet<string> CacheElementIdsIntoSet(IFogElement element, 
			IEnumerable<string> potentialIds)
        {
            // The sub-fields are limited to the ID field and the where clause matches IDs in
            // potentialIds, so the result holds only the candidates that exist in the table.
            var filter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(element, true, false, new[] { element.Fields.IDFieldName }),
                FogQueryConstructor.IdFieldInList(element, element.Fields.IDFieldName, potentialIds));
            return CacheElementIdsIntoSet(element, filter);
        }

        /// <summary>
        /// Choices unique ``Id``s from <paramref name="element" /> by the given <paramref name="filter"/>.
        /// </summary>
        /// <param name="element">Target table to choice unique ``Id``s.</param>
        /// <param name="filter">Query filter.</param>
        protected HashSet<string> CacheElementIdsIntoSet(IFogElement element, IQueryFilter filter)
        {
            var foundIds = new HashSet<string>();
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter))
            {
                var idField = element.Fields.IDField;
                var uniqueIdFeatures = cursor.Rows;
                foreach (var uniqueIdRow in uniqueIdFeatures)
                {
                    var uniqueId = (string)GdbUtils.GetRowValue(uniqueIdRow, idField.ESRIIndex);
                    if (!foundIds.Contains(uniqueId))
                    {
                        foundIds.Add(uniqueId);
                    }
                }
            }

            // The filter is released here, so a caller must not reuse a filter it passed in.
            CommonUtils.ReleaseComObject(filter);
            return foundIds;
        }
    }
}
