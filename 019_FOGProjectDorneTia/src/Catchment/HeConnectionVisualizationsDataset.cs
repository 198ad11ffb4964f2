/*
 * Reads and writes HE connection line features, each linking an area in a named area dataset to a
 * connection point. Reading builds a visualization row from the source dataset name, source ID,
 * connection point ID and locked flag. Writing goes through a nested task that accepts only
 * visualization rows and fills the feature buffer's attributes and line shape. New collections are
 * HE collections, so the dataset-name queries work on them.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment
{
    public class HeConnectionVisualizationsDataset : FogConnectionTableRowsDataset, IHeAssignmentVisualizationDataset
    {
        protected override IFogConnectionTableRow ToConnectionRowObject(IRow connectionTableRow)
        {
            var areaDatasetName = m_connectionTableElement.GetRowValue<string>(connectionTableRow, HeStructureConstants.ConnectionLines.FROM_DATASET_NAME);
            var areaID = m_connectionTableElement.GetRowValue<string>(connectionTableRow, HeStructureConstants.ConnectionLines.FROM_ID);
            var connectionPointID = m_connectionTableElement.GetRowValue<string>(connectionTableRow, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
            // A null locked value counts as unlocked.
            var locked = m_connectionTableElement.GetNullableRowValue<bool>(connectionTableRow, StructureConstants.ConnectionTable.LOCKED) ?? false;
            return new HeConnectionVisualizationRow(connectionTableRow.OID, connectionPointID, areaDatasetName, areaID, locked);
        }

        protected override RowsWritingTask InstantiateRowWriting(IFogConnectionTableRowCollection rows, string query)
        {
            return new HeRowsWritingTask(this)
            {
                Query = query,
                Rows = rows
            };
        }

        public override IFogConnectionTableRowCollection CreateNewRowCollection()
        {
            return new HeConnectionTableRowCollection();
        }

        private class HeRowsWritingTask : RowsWritingTask
        {
            public HeRowsWritingTask(HeConnectionVisualizationsDataset parent) : base(parent)
            {
            }

            protected override bool IsConnectionRowValid(IFogConnectionTableRow connectionRow)
            {
                // Rows that are not visualization rows fail validation, and the cast in
                // ToConnectionRowBuffer relies on this.
                return base.IsConnectionRowValid(connectionRow) && connectionRow is HeConnectionVisualizationRow;
            }

            protected override void ToConnectionRowBuffer(IFogConnectionTableRow connectionRowObject, IRowBuffer connectionTableRowBuffer)
            {
                var projectSpatialReference = ConnectionElement.ESRISpatialReference;
                var newRowVisualization = (HeConnectionVisualizationRow)connectionRowObject;
                var newRowFeatureBuffer = ((IFeatureBuffer)connectionTableRowBuffer);

                // The area is written as the FROM side and the connection point as the TO side.
                // The TO dataset name is always the pipes element's database name.
                ConnectionElement.SetRowValue(connectionTableRowBuffer, HeStructureConstants.ConnectionLines.TO_ID, connectionRowObject.ConnectionPointID);
                ConnectionElement.SetRowValue(connectionTableRowBuffer, HeStructureConstants.ConnectionLines.FROM_ID, connectionRowObject.CatchmentID);
                ConnectionElement.SetRowValue(connectionTableRowBuffer, HeStructureConstants.ConnectionLines.FROM_DATASET_NAME, newRowVisualization.AreaDatasetName);
                ConnectionElement.SetRowValue(connectionTableRowBuffer, HeStructureConstants.ConnectionLines.TO_DATASET_NAME, Structure[StructureConstants.Pipes.ELEMENT_NAME].DBName);

                // The shape is chosen in order. An explicit geometry wins. Otherwise the engine
                // builds a line when both the point and area geometries exist. Otherwise, only
                // when the buffer has no shape yet, the engine builds one from two nulls. A buffer
                // that already has a shape keeps it.
                if (!newRowVisualization.Geometry.IsNullOrEmpty())
                {
                    newRowFeatureBuffer.Shape = GeometryUtils.Project(newRowVisualization.Geometry, projectSpatialReference);
                }
                else if (!newRowVisualization.ConnectionPointGeometry.IsNullOrEmpty() && !newRowVisualization.AreaGeometry.IsNullOrEmpty())
                {
                    // Both inputs are first projected to the connection layer's reference. The
                    // structure's catchment engine must be an HeCoreCatchmentEngine, or the cast
                    // throws.
                    newRowFeatureBuffer.Shape = ((HeCoreCatchmentEngine)Structure.Catchment).CreateConnectionGeometry(GeometryUtils.Project(newRowVisualization.ConnectionPointGeometry, projectSpatialReference), GeometryUtils.Project(newRowVisualization.AreaGeometry, projectSpatialReference));
                }
                else if (newRowFeatureBuffer.Shape == null)
                {
                    newRowFeatureBuffer.Shape = ((HeCoreCatchmentEngine)Structure.Catchment).CreateConnectionGeometry(null, null);
                }
            }
        }
    }
}
