/*
 * Replaces every groundclass area that has holes with several hole-free polygons that keep the
 * same ground class value. The public entry point wraps the work in one workspace edit operation
 * and turns off automatic catchment assignment while new features are inserted, restoring the flag
 * afterwards. Each feature's shape is split recursively: a vertical line through the middle of the
 * first hole cuts the polygon, and each piece is split again until no piece has holes. The pieces
 * are inserted as new features, and the names of the split source rows are collected and passed to
 * DeleteCatchments once the search cursor is closed.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Splits the groundclass areas that contain holes into polygons without holes
    /// </summary>
    public class GroundclassDonutSplitter
    {
        public void SplitDonutGroundclassAreas()
        {
            // The flag is read before editing starts so the finally block can put back whatever
            // value the caller had.
            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(((IFogDbContext)Fog2DStructureContext.Instance.Structure).Workspace);
            bool autoAssignCatchments = Fog2DStructureContext.Instance.Structure.Catchment.CatchmentEditor.Creator.AutoAssignCatchmentsAfterCreating;
            operation.StartEditing();
            // On any exception the edit is aborted and rethrown, so StopEditing below runs only
            // after a successful split; the finally block restores the flag in both cases.
            try
            {
                this.SplitDonutGroundclassAreasUnsafe();
            }
            catch (Exception)
            {
                operation.AbortEditing();
                throw;
            }
            finally
            {
                Fog2DStructureContext.Instance.Structure.Catchment.CatchmentEditor.Creator.AutoAssignCatchmentsAfterCreating = autoAssignCatchments;
            }
            operation.StopEditing(Properties.Resources.SPLIT_DONUT_GROUNDCLASS_AREAS_COMMAND);
        }

        private void SplitDonutGroundclassAreasUnsafe()
        {
            string elementName = Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME;

            MyTopologyToolbox toolbox = new MyTopologyToolbox();
            toolbox.ExplodeElement(elementName);

            IFogStructure structure = Fog2DStructureContext.Instance.Structure;
            IFogElement element = ((IFogDbContext<IFogElement>)structure)[elementName];
            IFeatureClass featureClass = element.ESRIFeatureClass;

            FogGroupObjectNamesList catchmentsToBeDeleted = new FogGroupObjectNamesList();
            // Turned off here so that inserting the split pieces does not trigger catchment
            // assignment; the caller restores the saved value.
            structure.Catchment.CatchmentEditor.Creator.AutoAssignCatchmentsAfterCreating = false;

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, null, true))
            {
                while (cursor.GetNext())
                {
                    int? groundclass = element.GetNullableRowValue<int>(cursor.CurrentRow, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS);
                    List<IPolygon4> polygons = this.GetDonutSplittedPolygons((IPolygon4)cursor.CurrentFeature.Shape);
                    // A count above one means the shape had at least one hole and was cut; a
                    // polygon without holes comes back as a one-item list and is left as it is.
                    if (polygons.Count > 1)
                    {
                        int oid = cursor.CurrentRow.OID;
                        // The object name is built from the OID, both as text and as number, so
                        // the source row can be handed to DeleteCatchments after the loop.
                        catchmentsToBeDeleted.Add(element.FogObjectGroup.CreateObjectName(Convert.ToString(oid), oid));

                        // insert new features
                        this.InsertGroundclassPolygons(element, polygons, groundclass);
                    }
                }
            }

            structure.Catchment.DeleteCatchments(catchmentsToBeDeleted);
        }

        private void InsertGroundclassPolygons(IFogElement element, IEnumerable<IGeometry> polygons, int? groundclass)
        {
            IFeatureClass featureClass = element.ESRIFeatureClass;
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(featureClass))
            {
                foreach (IGeometry polygon in polygons)
                {
                    IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(featureClass);
                    buffer.Shape = polygon;
                    element.SetRowValue(buffer, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS, groundclass);
                    cursor.InsertFeature(buffer);
                }
            }
        }

        /// <summary>
        /// Recursion ends when a piece has no interior rings. Example: a hole whose envelope has
        /// XMin 10 and Width 4 gives a cut at x = 12, which goes through the hole and opens it on
        /// both sides; any other holes end up in the pieces and are cut on later calls.
        /// </summary>
        private List<IPolygon4> GetDonutSplittedPolygons(IPolygon4 inputPolygon)
        {
            GeometryUtils.GetExteriorAndInteriorGeometryCollections(inputPolygon, out _, out IGeometryCollection holesColletion);
            if (holesColletion.GeometryCount == 0)
                return new List<IPolygon4> { inputPolygon };

            IRing2 hole = (IRing2)holesColletion.get_Geometry(0);
            IEnvelope envelopeHole = hole.Envelope;
            double splittingXCoordinate = envelopeHole.XMin + envelopeHole.Width / 2;

            IEnumerable<IPolygon4> splittedByXPolygons = this.SplitPolygon(inputPolygon, splittingXCoordinate);

            List<IPolygon4> result = new List<IPolygon4>();
            foreach (IPolygon4 splittedPolygon in splittedByXPolygons)
                result.AddRange(this.GetDonutSplittedPolygons(splittedPolygon));

            return result;
        }

        /// <summary>
        /// Splits polygon by x coordinate
        /// </summary>
        private IEnumerable<IPolygon4> SplitPolygon(IPolygon4 inputPolygon, double x)
        {
            List<IPolygon4> result = new List<IPolygon4>();
            IEnvelope envelope = inputPolygon.Envelope;
            // The line runs from 1 unit below to 1 unit above the polygon's envelope, so it
            // crosses the whole polygon in Y and Cut2 can split it completely.
            IPolyline cuttingLine = new PolylineClass()
            {
                FromPoint = new PointClass() { X = x, Y = envelope.YMin - 1 },
                ToPoint = new PointClass() { X = x, Y = envelope.YMax + 1 }
            };

            ITopologicalOperator4 topologicalOperator = (ITopologicalOperator4)inputPolygon;
            IGeometryCollection splittedPolygons = topologicalOperator.Cut2(cuttingLine);
            for (int i = 0; i < splittedPolygons.GeometryCount; i++)
                result.Add((IPolygon4)splittedPolygons.get_Geometry(i));

            return result;
        }
    }
}
