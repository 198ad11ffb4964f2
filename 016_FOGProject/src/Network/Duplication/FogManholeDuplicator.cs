/*
 * Copies the interior manholes of a selected network path and moves the path's pipes onto the
 * copies, all in one workspace edit operation that is stopped on success. On any exception the
 * edit is aborted and the exception is rethrown. The first step inserts each copy at a position
 * from a bisector-based transformer and collects original and copied ids and points, keyed by
 * original id. The second step finds the path's pipes by pipe id, switches their from and to
 * manhole ids to the copies, and moves the matching polyline end vertices onto the copied points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Structure;
using IFeatureBuffer = ESRI.ArcGIS.Geodatabase.IFeatureBuffer;
using IPoint = ESRI.ArcGIS.Geometry.IPoint;
using IPointCollection = ESRI.ArcGIS.Geometry.IPointCollection;
using IPointCollection4 = ESRI.ArcGIS.Geometry.IPointCollection4;
using IPolyline = ESRI.ArcGIS.Geometry.IPolyline;
using Resources = FOG.Common.Properties.Resources;

namespace FOG.Project.Network.Duplication
{
    public class FogManholeDuplicator : FogAbstractNetworkDuplicator
    {
        private const string MANHOLE_NAME_FORMAT = "Dup_{0}";

        public void DuplicateManholes(IFogNetworkPath pathSelection)
        {
            if (pathSelection == null)
            {
                throw new ArgumentNullException("pathSelection");
            }

            // Validation runs before any edit operation is started, so a rejected path leaves the
            // workspace untouched.
            Validate(pathSelection);

            FogWorkspaceEditingOperation editingOperation = null;
            try
            {
                IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                editingOperation = FogWorkspaceEditingOperation.Create(manholesElement.Workspace);
                editingOperation.StartEditing();

                DuplicatedManholeSet duplication = DuplicateManholeFeatures(pathSelection);
                UpdatePipeLinksToDuplicatedManholes(pathSelection, duplication);

                editingOperation.StopEditing(Resources.DUPLICATE_MANHOLES);
            }
            catch (Exception)
            {
                if (editingOperation != null)
                {
                    editingOperation.AbortEditing();
                }
                throw;
            }
        }

        private DuplicatedManholeSet DuplicateManholeFeatures(IFogNetworkPath pathSelection)
        {
            var duplicationSet = new DuplicatedManholeSet();
            IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The naming strategy is built from the existing manhole ids, so a copy id clashes
            // with none of them.
            IFogNamingStrategy nameGenerator = Structure.NamingPolitics.CreateSingleItemNamingStrategy(manholesElement);

            ConsequentManholePositionTransformatorByBisector positioningStrategy = new ConsequentManholePositionTransformatorByBisector();
            // The transformer is set up with the whole path, and each copy's position then depends
            // on its index in the path.
            positioningStrategy.InitializeTransformation(pathSelection);

            using (var insertCursor = FOGCursor.MakeInsertCursor(manholesElement.ESRIFeatureClass, true))
            {
                // The first and last manholes are skipped, so a path with fewer than three
                // manholes produces no copies. Pipes ending there keep those ends.
                for (int i = 1; i < pathSelection.Manholes.Count - 1; i++)
                {
                    IFogNetworkPathManhole pathManhole = pathSelection.Manholes[i];
                    IFogRow manholeRow = ((IFogRowProvider)pathManhole).Row;
                    var insertFeatureBuffer = manholesElement.ESRIFeatureClass.CreateFeatureBuffer();
                    // All attributes of the original are copied first, then the id and shape are
                    // overwritten below.
                    manholeRow.ToRowBuffer(insertFeatureBuffer);
                    string originalId = manholeRow.GetRowValue<string>(StructureConstants.Manholes.MANHOLE_ID);
                    // Example: original "M12" gives "Dup_M12". If that is taken, the single-item
                    // strategy turns it into "Dup_M12_1".
                    string duplicatedManholeId = String.Format(MANHOLE_NAME_FORMAT, originalId);
                    duplicatedManholeId = nameGenerator.GetNextUniqueId(duplicatedManholeId);

                    var duplicatedManhole = new DuplicatedManhole
                    {
                        OriginalId = originalId,
                        DuplicatedId = duplicatedManholeId
                    };
                    manholesElement.SetRowValue(insertFeatureBuffer, StructureConstants.Manholes.MANHOLE_ID, duplicatedManholeId);

                    IPoint originalPoint = manholeRow.Shape as IPoint;
                    IPoint translatedPoint = positioningStrategy.MakeTransformedCopy(originalPoint, i);

                    insertFeatureBuffer.Shape = translatedPoint;

                    // Copies of both points made with GeometryUtils.CreateCopy are kept for the
                    // pipe step, which compares pipe ends with the original point and moves them
                    // to the copied one.
                    duplicatedManhole.DuplicatedPoint = GeometryUtils.CreateCopy(translatedPoint);
                    duplicatedManhole.OriginalPoint = GeometryUtils.CreateCopy(originalPoint);

                    // Dictionary.Add throws if two path manholes share an original id, which
                    // aborts the whole edit.
                    duplicationSet.Add(duplicatedManhole);

                    insertCursor.InsertFeature(insertFeatureBuffer);
                }
            }
            return duplicationSet;
        }

        private void UpdatePipeLinksToDuplicatedManholes(IFogNetworkPath pathSelection, DuplicatedManholeSet duplicatedManholes)
        {
            IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // Only pipes that are row providers give an id, and only those ids are queried for
            // updating.
            IEnumerable<string> affectedPipeIds = pathSelection.Pipes.Where(p => p is IFogRowProvider).Select(p => ((string)((IFogRowProvider)p).Row[StructureConstants.Pipes.PIPE_ID])).ToList();
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                FogQueryConstructor.MakeFieldsList(pipesElement, true, true, 
                    StructureConstants.Pipes.PIPE_ID, 
                    StructureConstants.Pipes.FROM_MANHOLE_ID, 
                    StructureConstants.Pipes.TO_MANHOLE_ID), 
                FogQueryConstructor.IdFieldInList(pipesElement, StructureConstants.Pipes.PIPE_ID, affectedPipeIds));

            using (var updateCursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRIFeatureClass, queryFilter))
            {
                foreach (IFeature feature in updateCursor.Features)
                {
                    string fromManholeId = pipesElement.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
                    string toManholeId = pipesElement.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);
                    IPolyline pipeGeometry = (IPolyline)feature.ShapeCopy;
                    IPointCollection pointCollection = (IPointCollection)pipeGeometry;

                    if (String.IsNullOrEmpty(fromManholeId) || String.IsNullOrEmpty(toManholeId))
                    {
                        // A pipe without both manhole ids stops the whole operation, and the
                        // caller aborts the edit.
                        throw new Exception("Pipe data must have from and to manholes information for this functionality");
                    }

                    bool? isGeometryReversed = null;

                    DuplicatedManhole fromManhole = duplicatedManholes[fromManholeId];
                    if (fromManhole != null)
                    {
                        pipesElement.SetRowValue(feature, StructureConstants.Pipes.FROM_MANHOLE_ID, fromManhole.DuplicatedId);

                        // True means the pipe's from manhole lies nearer the polyline's first
                        // vertex, so vertex 0 is the one moved. Example: original at (0,0), pipe
                        // (0,0)→(10,0): 0 < 10, so vertex 0 moves to the copied point.
                        isGeometryReversed = GeometryUtils.GetDistanceBetweenTwoPoints(fromManhole.OriginalPoint, pipeGeometry.FromPoint) < GeometryUtils.GetDistanceBetweenTwoPoints(fromManhole.OriginalPoint, pipeGeometry.ToPoint);
                        if (isGeometryReversed ?? false)
                        {
                            pointCollection.UpdatePoint(0, fromManhole.DuplicatedPoint);
                        }
                        else
                        {
                            pointCollection.UpdatePoint(pointCollection.PointCount - 1, fromManhole.DuplicatedPoint);
                        }
                    }

                    DuplicatedManhole toManhole = duplicatedManholes[toManholeId];
                    if (toManhole != null)
                    {
                        pipesElement.SetRowValue(feature, StructureConstants.Pipes.TO_MANHOLE_ID, toManhole.DuplicatedId);

                        // The direction is worked out from the to manhole only when the from end
                        // was not duplicated. Otherwise the earlier result is reused, so both ends
                        // agree on which vertex is which.
                        if (isGeometryReversed == null)
                        {
                            isGeometryReversed = GeometryUtils.GetDistanceBetweenTwoPoints(toManhole.OriginalPoint, pipeGeometry.FromPoint) > GeometryUtils.GetDistanceBetweenTwoPoints(toManhole.OriginalPoint, pipeGeometry.ToPoint);   
                        }
                        // With the flag true the to manhole sits at the polyline's last vertex, so
                        // that vertex is moved.
                        if (isGeometryReversed ?? false)
                        {
                            pointCollection.UpdatePoint(pointCollection.PointCount - 1, toManhole.DuplicatedPoint);
                        }
                        else
                        {
                            pointCollection.UpdatePoint(0, toManhole.DuplicatedPoint);
                        }
                    }
                    // The edits were made on ShapeCopy through the point collection, so the shape
                    // is assigned back before the row is updated.
                    feature.Shape = pipeGeometry;
                    updateCursor.UpdateCurrent();
                }
            }
        }

        private class DuplicatedManholeSet
        {
            private readonly Dictionary<string, DuplicatedManhole> m_manholesByOriginalId = new Dictionary<string, DuplicatedManhole>();

            public void Add(DuplicatedManhole manhole)
            {
                m_manholesByOriginalId.Add(manhole.OriginalId, manhole);
            }

            public DuplicatedManhole this[string originalId]
            {
                get
                {
                    // Returns null for ids with no copy, such as the path's end manholes, so their
                    // pipe ends stay as they are.
                    DuplicatedManhole manhole;
                    m_manholesByOriginalId.TryGetValue(originalId, out manhole);
                    return manhole;
                }
            }
        }

        private class DuplicatedManhole
        {
            public IPoint OriginalPoint { get; set; }
            public IPoint DuplicatedPoint { get; set; }
            public string OriginalId { get; set; }
            public string DuplicatedId { get; set; }
        }
    }
}
