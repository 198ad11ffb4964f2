/*
 * Builds Thiessen polygons for a set of points clipped to a catchment polygon. BuildPolygons
 * copies the points into FortuneVectors, projects a clone of the catchment into
 * CalculationSpatialReference and uses its extent as the bounds. It sets the global
 * FortuneComputation precision values before running VoronoiDiagramBuilder, so every later Fortune
 * computation in the process uses them. Each resulting area is then handed to
 * PolygonCollectionConstructor along with the catchment and labelled with its site's index in the
 * input list. Points, CatchmentPolygon and both spatial references must be set before
 * BuildPolygons is called.
 */
using System.Collections.Generic;
using Thiessen.Construction.Components;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;
using Thiessen.CoreGeometry;
using Thiessen.CommonCore.Components;
using System.Linq;
using System.Globalization;
using System;

namespace Thiessen
{
    /// <summary>
    ///     ESRI based voronoi diagram builder that builds voronoi polygons for points
    /// </summary>
    public class ThiessenPolygonBuilderForPoints
    {
        private readonly VoronoiDiagramBuilder m_diagramBuilder = new VoronoiDiagramBuilder();

        public ThiessenPolygonBuilderForPoints()
        {
            PolygonConstructor = new PolygonCollectionConstructor();
        }

        /// <summary>
        ///     Catchment polygon
        /// </summary>
        public IEnginePolygon CatchmentPolygon { get; set; }

        /// <summary>
        ///     Spat. ref. for distance calculation
        /// </summary>
        public IEngineSpatialReference CalculationSpatialReference { get; set; }

        /// <summary>
        ///     Spat. ref. for results
        /// </summary>
        public IEngineSpatialReference OutputSpatialReference { get; set; }

        /// <summary>
        ///     Enumerable points
        /// </summary>
        public IEnumerable<IEnginePoint> Points { get; set; }

        private PolygonCollectionConstructor PolygonConstructor { get; set; }

        /// <summary>
        ///     Builds voronoi diagram
        /// </summary>
        /// <returns>Polygons intersected by catchment border</returns>
        public IThiessenResultPolygonsCollection BuildPolygons()
        {
            PolygonConstructor.CalculationSpatialReference = CalculationSpatialReference;
            PolygonConstructor.OutputSpatialReference = OutputSpatialReference;
            // Point coordinates are copied as they are; only the catchment is projected here.
            List<FortuneVector> diagramPoints = Points.Cast<IEnginePoint>().Select(point => new FortuneVector(point.X, point.Y)).ToList();

            // Cloning keeps the caller's polygon from being projected in place, but the property
            // now holds the projected clone.
            CatchmentPolygon = CatchmentPolygon.CreateClone<IEnginePolygon>();
            CatchmentPolygon.Project(CalculationSpatialReference);
            Extent extent = CatchmentPolygon.ShapeExtent;

            // These are static fields, so they change precision for every Fortune computation that
            // runs after this.
            FortuneComputation.ROUNDING_PRECISION = 8;
            FortuneComputation.PRECISION = 10e-9;

            VoronoiDiagramAreas diagramAreas = m_diagramBuilder.BuildDiagrams(diagramPoints, extent);

            return ConvertToEsriPolygons(diagramPoints, diagramAreas);
        }

        private IThiessenResultPolygonsCollection ConvertToEsriPolygons(List<FortuneVector> diagramPoints, VoronoiDiagramAreas diagramAreas)
        {
            IThiessenResultPolygonsCollection result = new ThiessenResultPolygonsCollection();

            foreach (VoronoiDiagramArea diagramElement in diagramAreas)
            {
                // IndexOf returns the first equal input point, so duplicate input points share one
                // index, and an owner with no match gives -1.
                int diagramPointIndex = diagramPoints.IndexOf(diagramElement.Owner);
                IList<IEnginePolygon> polygons = PolygonConstructor.CreatePolygonByPoints(new List<IList<FortuneVector>> { diagramElement.DiagramPoints.ToList() }, CatchmentPolygon, diagramPointIndex.ToString(CultureInfo.InvariantCulture));
                // Only the first constructed polygon is kept, and empty shapes are dropped, so an
                // input point may have no result polygon.
                if (polygons.Count != 0)
                {
                    IEnginePolygon shape = polygons[0];
                    if (!shape.IsEmpty)
                    {
                        result.Add(new ThiessenResultantPolygon(diagramPointIndex) { Shape = shape });
                    }
                }
            }

            return result;
        }
    }
}
