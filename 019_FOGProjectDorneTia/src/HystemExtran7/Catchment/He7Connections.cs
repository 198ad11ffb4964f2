/*
 * Wraps the connection table, in which each row links an area, given by dataset name and ID, to
 * one connection point. Read copies every row into a plain Row. Delete walks an update cursor and
 * removes the rows a predicate picks, judged on the same Row view. FindArea looks up one area row
 * by its ID field.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// Reads and deletes rows of the connection table: each row connects one area (by its dataset
    /// name and ID) to one connection point.
    /// </summary>
    internal static class He7Connections
    {
        /// <summary>
        /// A detached copy of one connection row; changing it does not touch the table.
        /// </summary>
        public sealed class Row
        {
            public int Oid { get; set; }
            public string AreaDatasetName { get; set; }
            public string AreaId { get; set; }
            public string ConnectionPointId { get; set; }
            /// <summary>
            /// A null LOCKED value is read as false.
            /// </summary>
            public bool Locked { get; set; }
        }

        private static IFogElement Table(IFogStructure structure)
        {
            return structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
        }

        public static List<Row> Read(IFogStructure structure)
        {
            IFogElement table = Table(structure);
            var rows = new List<Row>();
            using (var cursor = FOGCursor.MakeSearchCursor(table.ESRITable, null, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // Every row is returned, locked or not; callers do the filtering.
                    rows.Add(ToRow(table, row));
                }
            }
            return rows;
        }

        /// <summary>
        /// Deletes the rows the predicate picks; returns how many.
        /// </summary>
        public static int Delete(IFogStructure structure, Func<Row, bool> predicate)
        {
            IFogElement table = Table(structure);
            int count = 0;
            // The cursor has no filter, so the predicate sees every row and alone decides what is
            // deleted, locked rows included.
            using (var cursor = FOGCursor.MakeUpdateCursor(table.ESRITable, null))
            {
                foreach (IRow row in cursor.Rows)
                {
                    if (predicate(ToRow(table, row)))
                    {
                        // Removes the row the cursor stands on; the count grows once per removed
                        // row, and zero means nothing matched.
                        cursor.DeleteCurrent();
                        count++;
                    }
                }
            }
            return count;
        }

        private static Row ToRow(IFogElement table, IRow row)
        {
            return new Row
                   {
                       Oid = row.OID,
                       AreaDatasetName = table.GetRowValue<string>(row, He7StructureConstants.ConnectionTable.AREA_DATASET_NAME),
                       AreaId = table.GetRowValue<string>(row, StructureConstants.ConnectionTable.CATCHMENT_ID),
                       ConnectionPointId = table.GetRowValue<string>(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID),
                       Locked = table.GetNullableRowValue<bool>(row, StructureConstants.ConnectionTable.LOCKED) ?? false
                   };
        }

        /// <summary>
        /// The area row of the ID, or null.
        /// </summary>
        public static IRow FindArea(IFogElement areaElement, string areaId)
        {
            // A null ID is compared as an empty string instead of putting null into the query.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
                FogQueryConstructor.FieldEquals(areaElement, areaElement.Fields.IDFieldName, areaId ?? string.Empty));
            using (var cursor = FOGCursor.MakeSearchCursor(areaElement.ESRITable, filter, false))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // Only the first match is returned; further rows with the same ID are not
                    // looked at.
                    return row;
                }
            }
            return null;
        }
    }
}
