/*
 * Moves connection point features onto the geometry of their parent features. ReadParent reduces a
 * parent feature to its face ID and a copy of its shape. MoveConnectionPoints takes those records
 * and queries the connection points whose connection point ID matches one of the parent IDs. It
 * then overwrites each matched point's shape with its parent's shape, projected into the
 * connection point layer's spatial reference. Both overrides read element definitions from the
 * structure passed to the base constructor.
 */
namespace FOG.Project.Catchment {
    using System;
    using System.Linq;
    using Common;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Common.ArcGisSystem;
    using FOG.Interfaces;
    using Project.Structure;

    public class ConnectionPointGeometrySynchronizer : ConnectionPointGeometrySynchronizer<SimplifiedConnectionPointParent> {
        public ConnectionPointGeometrySynchronizer(IFogStructure structure) : base(structure) {
        }

        /// <summary>
        /// The ID comes from the parent element's face ID field, and that value is what connection
        /// points are matched on; ShapeCopy keeps the stored shape separate from later edits to the
        /// feature.
        /// </summary>
        protected override SimplifiedConnectionPointParent ReadParent(IFeature parentFeature) {
            var parentElement = this.Structure[this.Structure.Catchment.ConnectionPointParent];
            return new SimplifiedConnectionPointParent {
                Id = parentElement.GetRowValue<string>(parentFeature, parentElement.Fields.FaceIDFieldName),
                Shape = parentFeature.ShapeCopy
            };
        }

        protected override void MoveConnectionPoints(params SimplifiedConnectionPointParent[] parents) {
            // An empty parent list is rejected before any query is built.
            if (parents.Length == 0) {
                throw new ArgumentNullException(nameof(parents));
            }

            // Parent IDs must be unique, because ToDictionary throws on a repeated key; the map
            // supplies both the ID list for the query and the parent looked up for each row.
            var parentsMap = parents.ToDictionary(p => p.Id);

            var connectionPointsElement = this.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            var connectionPointIdField = connectionPointsElement.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID];
            // The where clause limits rows to connection points whose ID field holds one of the
            // parent IDs, which is why the lookup for each row below is expected to find its
            // parent.
            var queryFilter = GdbUtils.CreateQueryFilter(
                                                         FogQueryConstructor.MakeFieldsList(
                                                                                            connectionPointsElement,
                                                                                            true,
                                                                                            true,
                                                                                            StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                                                         FogQueryConstructor.IdFieldInList(connectionPointIdField.ESRIName, parentsMap.Keys));
            using (var cursor = connectionPointsElement.Update(queryFilter)) {
                foreach (IFeature feature in cursor.Features) {
                    var parentId = connectionPointsElement.GetRowValue<string>(feature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
                    var parent = parentsMap[parentId];
                    // The parent shape is projected into the connection point layer's spatial
                    // reference before it replaces the feature's shape outright.
                    feature.Shape = GeometryUtils.Project(parent.Shape, connectionPointsElement.ESRISpatialReference);
                    // Writes the edited row back through the update cursor before moving on to the
                    // next feature.
                    cursor.UpdateCurrent();
                }
            }
            // The filter is released only after the using block has closed the cursor that used
            // it.
            CommonUtils.ReleaseComObject(queryFilter);
        }
    }

    /// <summary>
    /// Carries only what MoveConnectionPoints needs: the ID matched against connection point IDs
    /// and the shape to copy.
    /// </summary>
    public class SimplifiedConnectionPointParent {
        public string Id { get; set; }

        public ESRI.ArcGIS.Geometry.IGeometry Shape { get; set; }
    }
}
