/*
 * Defines the HE connection row, which adds an area dataset name and optional geometries to a
 * connection table row, plus a collection of such rows that can be filtered by dataset name and
 * area ID. A row counts as assigned only when its connection point ID, dataset name and area ID
 * are all non-empty. The dataset-name filters keep only assigned rows and return new HE
 * collections.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Connection;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia
{
    public sealed class HeConnectionVisualizationRow : FogConnectionTableRow, IHeConnectionTableRow
    {
        /// <summary>
        /// Assignment is computed once here, so changing the IDs or AreaDatasetName later requires
        /// calling CheckAssignment again.
        /// </summary>
        public HeConnectionVisualizationRow(int oid, string connectionPointID, string areaDatasetName, string areaID, bool locked, bool created) : base(oid, areaID, connectionPointID, locked, created)
        {
            AreaDatasetName = areaDatasetName;
            CheckAssignment();
        }

        /// <summary>
        /// Rows built without an OID get -1, and the shorter constructors pass created as false.
        /// </summary>
        public HeConnectionVisualizationRow(string connectionPointID, string areaDatasetName, string areaID, bool locked) : this(-1, connectionPointID, areaDatasetName, areaID, locked)
        {

        }

        public HeConnectionVisualizationRow(int oid, string connectionPointID, string areaDatasetName, string areaID, bool locked) : this(oid, connectionPointID, areaDatasetName, areaID, locked, false)
        {

        }

        /// <summary>
        /// The copy takes the IDs, dataset name and locked flag but not the geometries, and it
        /// resets created to false.
        /// </summary>
        public HeConnectionVisualizationRow(HeConnectionVisualizationRow row) : this(row.OID, row.ConnectionPointID, row.AreaDatasetName, row.CatchmentID, row.Locked, false)
        {
        }

        /// <summary>
        /// name of areas dataset in which area is located
        /// </summary>
        public string AreaDatasetName { get; set; }

        /// <summary>
        /// When set, this is stored directly as the line shape. Otherwise the shape is built from
        /// the connection point and area geometries.
        /// </summary>
        public IGeometry Geometry { get; set; }

        public IGeometry ConnectionPointGeometry { get; set; }

        public IGeometry AreaGeometry { get; set; }

        public void CheckAssignment()
        {
            Assigned = !string.IsNullOrEmpty(ConnectionPointID) && !string.IsNullOrEmpty(AreaDatasetName) && !string.IsNullOrEmpty(CatchmentID);
        }
    }



    public sealed class HeConnectionTableRowCollection : FogConnectionTableRowCollection
    {
        protected override IFogConnectionTableRowCollection CreateInstance(IEnumerable<IFogConnectionTableRow> rows)
        {
            var newCollection = new HeConnectionTableRowCollection();
            // The new collection holds the same row references, not copies of the rows.
            newCollection.m_connectionTableRows.AddRange(rows);
            return newCollection;
        }

        public HeConnectionTableRowCollection FindItemsByDatasetName(string datasetName)
        {
            // Only assigned HE rows (connection table or visualization rows) can match, so
            // unassigned rows and rows of other types are dropped.
            var itemWithRequiredAreaDatasetNameQuery = m_connectionTableRows.OfType<IHeConnectionTableRow>()
                .Where(row => row.Assigned && row.AreaDatasetName == datasetName)
                .Select(row => row as IFogConnectionTableRow);

            return CreateInstance(itemWithRequiredAreaDatasetNameQuery) as HeConnectionTableRowCollection;
        }

        public HeConnectionTableRowCollection FindItemsByAreaID(string areaID)
        {
            // The result is null if the base search does not return an HE collection.
            return base.FindItemsByRunoffAreaID(areaID) as HeConnectionTableRowCollection;
        }

        public HeConnectionTableRowCollection FindItemsByAreaID(string datasetName, string areaID)
        {
            // A row must be assigned and match both the dataset name and the area ID.
            var itemWithRequiredAreaDatasetNameQuery = m_connectionTableRows.OfType<IHeConnectionTableRow>()
                .Where(row => row.Assigned && row.AreaDatasetName == datasetName && row.CatchmentID == areaID)
                .Select(row => row as IFogConnectionTableRow);

            return CreateInstance(itemWithRequiredAreaDatasetNameQuery) as HeConnectionTableRowCollection;
        }
    }
}
