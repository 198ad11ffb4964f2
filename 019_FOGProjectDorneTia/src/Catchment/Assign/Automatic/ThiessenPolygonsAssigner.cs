/*
 * Splits one runoff area into Thiessen polygons around its connection points and turns the result
 * into new area descriptions of type T. AutomaticAssignByThiessenPolygons passes the area's
 * connection-point geometry and a cursor of connection points to HeThiessenPolygonForLinesClient.
 * The client returns the polygons together with a map from polygon OID to connection-point
 * assignment. One polygon yields a single description that keeps the original area's OID, ID and
 * geometry. Several polygons yield one description per polygon, each with a suffixed ID.
 * Subclasses build each description through CreateNewAreaDescription, and every new description is
 * appended to AreaDescriptionCollection, which must be set before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ThiessenPolygonBuilder.CoreGeometry;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia.Catchment.Assign.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Thiessen;
using FOG.Project.DorneTia.Properties;
using Thiessen;
using Thiessen.CoreGeometry;
using Thiessen.Definition;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public abstract class ThiessenPolygonsAssigner<T> where T : RunoffAreaDescription
    {
        protected ThiessenPolygonsAssigner(IFogStructure structure)
            : base()
        {
            Structure = structure;
        }

        public IFogStructure Structure { get; private set; }

        public IPolygon ConnectionPointsBoundary { get; set; }

        public IFogElement ConnectionPointElement { get; set; }

        public IFeatureClass AreaFeatureClass { get; set; }

        public IList<T> AreaDescriptionCollection { get; set; }

        public IFogProgressBar ProgressDialog { get; set; }

        public IFogProgressBar AuxiliaryProgressBar { get; set; }

        protected IFogRunoffAreaDescriptionFactory<T> AreaDescriptionFactory { get; set; }

        public void AutomaticAssignByThiessenPolygons(T originalArea, FOGCursor connectionPointFeatureCursor)
        {
            var thiessenPolygonClient = new HeThiessenPolygonForLinesClient
                {
                    Structure = this.Structure,
                    AuxiliaryProgressBar = AuxiliaryProgressBar,
                    ProgressDialog = ProgressDialog,
                };

            // A null area ID becomes an empty string, so the client always gets text to place in
            // its progress message.
            var originalAreaId = originalArea.ID != null ? originalArea.ID : string.Empty;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // GeometryForConnectionPoint is cast to IPolygon, so any other geometry type makes the
            // cast throw InvalidCastException.
            HeThiessenPolygonsAssignmentResult assignmentResult = thiessenPolygonClient.Build(originalAreaId, (IPolygon)originalArea.GeometryForConnectionPoint, connectionPointFeatureCursor);
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // A null result is reported with the same empty-collection error that the client
            // itself throws.
            if (assignmentResult == null)
            {
                throw new Exception(Resources.ERROR_POLYGON_COLLECTION_IS_EMPTY);
            }

            // When there are zero polygons, nothing is added, but the cancel check below still
            // runs.
            if (assignmentResult.Polygons.PolygonCount == 1)
            {
                this.AddConnectionToSingleThiessenPolygon(originalArea, assignmentResult);
            }
            else if (assignmentResult.Polygons.PolygonCount > 1)
            {
                this.AddConnectionToCollectionOfThiessenPolygons(originalArea, assignmentResult);
            }

            // ProgressDialog is dereferenced directly here, so it must be non-null even though the
            // client replaces its own null bars with dummies.
            ValidateProgressCancel();
        }

        /// <summary>
        /// Assigned polygons are numbered first, in Oids order, and unassigned polygons continue
        /// the same counter. For example, catchment "C" with two assigned polygons and one
        /// unassigned polygon gets C_1, C_2 and C_3.
        /// </summary>
        private void AddConnectionToCollectionOfThiessenPolygons(T catchmentDescription, HeThiessenPolygonsAssignmentResult assignmentResult)
        {
            int i = 0;
            foreach (int oid in assignmentResult.Polygons.Oids)
            {
                IThiessenResultantPolygon polygon = assignmentResult.Polygons[oid];
                int ownerOid = -1;

                // Only the first polygon inherits the original area's OID, and every later one
                // gets -1.
                if (i == 0)
                {
                    ownerOid = catchmentDescription.OID;
                }

                string inletPolygonID = string.Format("{0}_{1}", catchmentDescription.ID, i + 1);
                // The dictionary indexer throws KeyNotFoundException if a polygon OID has no entry
                // in the assignment map.
                IHePartialAreaAssignment assignment = assignmentResult.ConnectionPointAssignmentByOid[oid];
                T newDescription = this.CreateNewAreaDescription(
                        catchmentDescription,
                        ownerOid,
                        inletPolygonID,
                        ((EsriEnginePolygon)polygon.Shape).InternalShape,
                        assignment);

                AreaDescriptionCollection.Add(newDescription);

                // Cancellation is checked after each assigned polygon, but not inside the loop
                // over unassigned polygons.
                ValidateProgressCancel();

                i++;
            }

            // Polygons without a connection point get owner -1 and a null assignment.
            foreach (IThiessenResultantPolygon polygon in assignmentResult.Polygons.UnassignedPolygons)
            {
                var newBarePolygonId = string.Format("{0}_{1}", catchmentDescription.ID, i + 1);
                T newDescription = this.CreateNewAreaDescription(
                    catchmentDescription,
                    -1,
                    newBarePolygonId,
                    ((EsriEnginePolygon)polygon.Shape).InternalShape,
                    null);

                AreaDescriptionCollection.Add(newDescription);

                i++;
            }
        }

        private void ValidateProgressCancel()
        {
            ProgressDialog.ValidateCanceledOnce();
        }

        /// <summary>
        /// The single-polygon case keeps the original area's OID, ID and geometry rather than the
        /// Thiessen shape, so the area stays whole and is only linked to its connection point.
        /// </summary>
        private void AddConnectionToSingleThiessenPolygon(T catchmentDescription, HeThiessenPolygonsAssignmentResult assignmentResult)
        {
            var oid = assignmentResult.Polygons.Oids.Single();

            // If no map key lies outside ExcludedOids, the default pair has a null Value and
            // nothing is added. ExcludedOids must be non-null at this point.
            var oidIdPair = assignmentResult.ConnectionPointAssignmentByOid.FirstOrDefault(candidatePair => !assignmentResult.ExcludedOids.Contains(candidatePair.Key));
            if (oidIdPair.Value == null)
            {
                return;
            }

            // The assignment is looked up by the single polygon's OID, not by the key of the pair
            // found above.
            IHePartialAreaAssignment connectionPointAssignment = assignmentResult.ConnectionPointAssignmentByOid[oid];

            T newDescription = this.CreateNewAreaDescription(
                    catchmentDescription,
                    catchmentDescription.OID,
                    catchmentDescription.ID,
                    catchmentDescription.GeometryForConnectionPoint,
                    connectionPointAssignment);

            AreaDescriptionCollection.Add(newDescription);
        }

        /// <summary>
        /// Subclasses receive -1 as oid for every split polygon after the first, and null as the
        /// assignment for unassigned polygons.
        /// </summary>
        protected abstract T CreateNewAreaDescription(T parentArea, int oid, string id, IGeometry geometryForConnectionPoint, IHePartialAreaAssignment connectionPointAssignment);
    }
}
