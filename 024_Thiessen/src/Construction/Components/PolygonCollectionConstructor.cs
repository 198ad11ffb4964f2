/*
 * Turns merged Fortune vertex loops into engine polygons clipped to a boundary. Each loop's
 * vectors become coordinates, the loop is closed if its first and last points differ, and the
 * polygon is built in CalculationSpatialReference. Non-empty polygons are simplified and kept only
 * when they intersect the boundary copy. Kept polygons are clipped by the boundary and projected
 * into OutputSpatialReference before being returned. Both spatial reference properties are read
 * inside CreatePolygonByPoints, so they are set before calling it.
 */
using System;
using System.Collections.Generic;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.Topology;
using Thiessen.Utilities;

namespace Thiessen.Construction.Components
{
    public class PolygonCollectionConstructor
    {
        public IEngineSpatialReference CalculationSpatialReference
        {
            get; set;
        }

        public IEngineSpatialReference OutputSpatialReference
        {
            get; set;
        }

        public IList<IEnginePolygon> CreatePolygonByPoints(
            IList<IList<FortuneVector>> mergedPolygons,
            IEnginePolygon boundaryPolygonCopy,
            string parentID)
        {
            IList<IEnginePolygon> polygonList = new List<IEnginePolygon>();
            if (mergedPolygons.Count == 0) // shortcut no need to pass other steps if no merged polygons
            {
                return polygonList;
            }

            foreach (IList<FortuneVector> mergedPolygon in mergedPolygons)
            {
                var coordinates = new List<CoordinateSystemIgnorantEnginePoint>();
                for (int coordLayer = 0; coordLayer < mergedPolygon.Count; coordLayer++)
                {
                    FortuneVector vector = mergedPolygon[coordLayer];

                    coordinates.Add(new CoordinateSystemIgnorantEnginePoint {X = vector.X, Y = vector.Y});
                }

                // Closes the ring: for loop A,B,C the list becomes A,B,C,A, while an already
                // closed loop is left alone; the Count check keeps an empty loop from indexing
                // past the list.
                if (coordinates.Count > 0 &&
                    !ThiessenConstructionUtilties.ArePointsEqual(coordinates[0], coordinates[coordinates.Count - 1]))
                {
                    coordinates.Add(coordinates[0]);
                }

                IEnginePolygon polygon = EngineGeometryFactory.Default.CreatePolygon(
                    coordinates,
                    CalculationSpatialReference);

                if (!polygon.IsEmpty)
                {
                    bool shouldDumpPolygon = true;
                    try
                    {
                        shouldDumpPolygon = ! boundaryPolygonCopy.IsAnyhowIntersecting(polygon);
                    }
                    catch (System.Exception)
                    {
                    }

                    // Simplify runs before the intersection test and the clip, so both work on the
                    // normalized geometry.
                    polygon.Simplify();

                    if (boundaryPolygonCopy.IsAnyhowIntersecting(polygon))
                    {
                        polygon.ClipBy(boundaryPolygonCopy);
                        // If clipping leaves an empty polygon it is dropped rather than projected
                        // and returned.
                        if (!polygon.IsEmpty)
                        {
                            polygon.Project(OutputSpatialReference);

                            // prepare output of results:

                            bool planarIsClosed = polygon.IsClosed;
                            bool haveInteriorRings = polygon.HasExteriorRings;
                            polygonList.Add(polygon);
                        }
                    }
                }
            }
            return polygonList;
        }
    }
}
