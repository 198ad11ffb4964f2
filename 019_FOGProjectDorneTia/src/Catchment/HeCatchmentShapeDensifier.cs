/*
 * Inserts vertices into stored area shapes wherever another geometry meets their boundary, so that
 * neighbouring shapes share vertices. For each area the caller's spatial filter returns, the
 * shared points are located. Each point not already within tolerance of an existing vertex is
 * split into a copy of the shape. Only when a split happened is the copy snapped, simplified and
 * written back through the update cursor. The compatible area types are the union of every runoff
 * area type group that holds the selected type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment
{
    public abstract class HeCatchmentShapeDensifier : IFogCatchmentShapeDensifier
    {
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Yields every type of every group that holds the given type, including the type itself. A
        /// type found in two groups appears twice, and a type in no group gives an empty sequence.
        /// The query is deferred and runs again on each enumeration.
        /// </summary>
        protected IEnumerable<IFogRunoffSourceAreaType> GetCompatibleAreaTypes(IFogRunoffSourceAreaType currentlySelectedAreaType)
        {
            var areaTypes = Structure.RunoffAreaTypes
                                     .Where(currentGroup => currentGroup.Contains(currentlySelectedAreaType))
                                     .SelectMany(currentGroup => currentGroup, (currentGroup, areaType) => areaType);
            return areaTypes;
        }

        public abstract void AddExtraPointsToBoundaryCatchments(IFogRunoffSourceAreaType areaType, IGeometry geometry, int excludingFeatureOid);

        public void AddExtraBoundaryPointsToAreasOfType(IGeometry geometry, IFogRunoffSourceAreaType checkedAreaType, ISpatialFilter spatialFilter)
        {
            using (var areas = FOGCursor.MakeUpdateCursor(checkedAreaType.Element.ESRIFeatureClass, spatialFilter))
            {
                foreach (var area in areas.Features)
                {
                    var areaBoundaryPoints = LocateBoundaryPoints(area.Shape, geometry);
                    if (areaBoundaryPoints.IsEmpty) continue;

                    // The copy is edited, so the stored shape is replaced only after a split
                    // succeeded.
                    var areaCurve = area.ShapeCopy as IPolycurve;
                    var updated = TryExtraBoundaryPointsToArea(areaCurve, areaBoundaryPoints as IPointCollection);
                    if (!updated) continue;

                    if (areaCurve == null) throw new Exception("Can't accept null curve if splitting happened");

                    // Snapping to the spatial reference grid and simplifying normalise the split
                    // curve before it is stored.
                    areaCurve.SnapToSpatialReference();
                    areaCurve = areaCurve.Simplify<IPolycurve>(true);

                    area.Shape = areaCurve;
                    areas.UpdateCurrent();
                }
            }
        }

        public IGeometry LocateBoundaryPoints(IGeometry geometryToTest, IGeometry externalGeometry)
        {
            // Isolated common points are tried first. If there are none, for example because the
            // shapes share an edge, the shared segments are used instead, and their vertices then
            // serve as the boundary points.
            var commonBoundary = ((ITopologicalOperator)geometryToTest).Intersect(externalGeometry, esriGeometryDimension.esriGeometry0Dimension);
            if (commonBoundary.IsEmpty)
            {
                commonBoundary = ((ITopologicalOperator)geometryToTest).Intersect(externalGeometry, esriGeometryDimension.esriGeometry1Dimension);
            }

            return commonBoundary;
        }

        public bool TryExtraBoundaryPointsToArea(IPolycurve areaToUpdate, IPointCollection requiredBoundaryPoints)
        {
            if (areaToUpdate == null) return false;
            var areaToUpdateTolerance = areaToUpdate.SpatialReference.GetSpatialReferenceTolerance();

            bool wasCut = false;

            for (int requiredBoundaryPointCounter = 0; requiredBoundaryPointCounter < requiredBoundaryPoints.PointCount; requiredBoundaryPointCounter++)
            {
                var requiredBoundaryPoint = requiredBoundaryPoints.Point[requiredBoundaryPointCounter];

                var requiredBoundaryPointExists = true;
                var areaToUpdatePointCollection = (IPointCollection) areaToUpdate;
                // A required point counts as present when any existing vertex lies within the
                // tolerance. For example, with a tolerance of 0.001, a vertex 0.0005 away
                // suppresses the split.
                for (int areaPointCounter = 0; areaPointCounter < areaToUpdatePointCollection.PointCount; areaPointCounter++)
                {
                    var areaBoundaryPoint = areaToUpdatePointCollection.Point[areaPointCounter];

                    var distance = requiredBoundaryPoint.GetDistanceBetweenTwoPoints(areaBoundaryPoint);
                    if (distance <= areaToUpdateTolerance)
                    {
                        requiredBoundaryPointExists = false;
                        break;
                    }
                }

                if (!requiredBoundaryPointExists) continue;

                requiredBoundaryPoint = requiredBoundaryPoint.CreateCopy();

                // projectOnto true splits at the nearest spot on the curve, and createPart false
                // adds only a vertex without starting a new part.
                areaToUpdate.SplitAtPoint(requiredBoundaryPoint, true, false, out bool splitHappened, out int _, out int _);
                // The result is true if at least one point was inserted. PointCount is re-read for
                // each required point, so a repeated required point finds the vertex inserted
                // earlier and is skipped.
                wasCut |= splitHappened;
            }

            return wasCut;
        }
    }
}
