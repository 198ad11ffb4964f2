/*
 * Draws outlines of Thiessen polygons built for one input line onto the current map, so
 * intermediate results can be inspected. Each of the three Show methods follows the same path. It
 * resolves the current ApplicationContext, returns unless the line id is in InputVectorsById, and
 * projects the boundary into SpatialReference. It then picks one random outline colour, clips each
 * polygon to the boundary, projects it to the map's spatial reference, and adds its outline as a
 * graphic element. The methods differ only in where the polygons come from: Voronoi areas owned by
 * the line's vectors, per-line vertex lists, or ready-made polygons.
 */
namespace FOG.Common.ThiessenPolygonBuilder.Auxiliary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;

    using Thiessen.Construction.Components;
    using Thiessen.Core.Classic.Diagrams;
    using Thiessen.Core.Classic.Fortune;

    internal sealed class DebugDataVisualizer
    {
        /// <summary>
        /// Spatial reference of the diagram points and stored polygons; the boundary is projected
        /// into it before clipping, and results are only reprojected to the map afterwards.
        /// </summary>
        public ISpatialReference SpatialReference { get; set; }

        /// <summary>
        /// Keyed by the invariant-culture text of a line OID; every Show method returns without
        /// drawing when the line is missing here, even if its own polygon source has entries for
        /// that line.
        /// </summary>
        public Dictionary<string, ThiessenLineApproximationGeometries> InputVectorsById { get; set; }

        public void ShowAllPolygonsForLine(VoronoiDiagramAreas voronoiDiagramAreas, IPolygon boundaryPolygon, int lineOid)
        {
            // Invariant culture yields plain digits, for example 1234 becomes "1234" with no group
            // separators, so the key matches the dictionary keys.
            string lineOidStr = lineOid.ToString(CultureInfo.InvariantCulture);
            ApplicationContext context = ApplicationContext.Current;
            // Drawing needs the map context, so a missing context is an error rather than a silent
            // skip.
            if (context == null)
            {
                throw new NullReferenceException("Can't get application context");
            }

            if (!this.InputVectorsById.ContainsKey(lineOidStr))
            {
                return;
            }

            // The boundary must share SpatialReference with the diagram points, otherwise
            // Intersect below would clip geometries in different coordinates.
            boundaryPolygon = GeometryUtils.CopyAndProject(boundaryPolygon, this.SpatialReference);

            // One colour per call, each channel from Next(255), so 0 to 254; all outlines of one
            // line share it and can be told apart from other lines.
            var r = new Random(DateTime.Now.Millisecond);
            IRgbColor color = GraphicalUtils.CreateColor(r.Next(255), r.Next(255), r.Next(255));
            var boundaryLineSymbol = (ISimpleLineSymbol)GraphicalUtils.CreateSimpleLineSymbol(
                esriSimpleLineStyle.esriSLSSolid, 
                1d, 
                color);
            ThiessenLineApproximationGeometries geometries = this.InputVectorsById[lineOidStr];

            // Segments come in order from the start of the line to its end; each can carry several
            // vectors, and only a vector that owns a Voronoi area produces an outline.
            foreach (List<FortuneVector> segmentVectors in geometries.GetSegmentRepresentationsFromStartToEnd())
            {
                foreach (FortuneVector v in segmentVectors)
                {
                    if (voronoiDiagramAreas.ContainsOwner(v))
                    {
                        VoronoiDiagramArea area = voronoiDiagramAreas[v];
                        IEnumerable<FortuneVector> points = area.DiagramPoints;

                        // The polygon's vertices follow DiagramPoints in order and are tagged with
                        // SpatialReference so that the intersect works in the same coordinates.
                        var polygon = GeometryUtils.CreatePolygon(
                            points.Select(
                            p =>
                            {
                                return new PointClass { X = p.X, Y = p.Y, SpatialReference = this.SpatialReference };
                            }));
                        // Clipping happens before projection, while polygon and boundary are both
                        // still in SpatialReference.
                        polygon = (IPolygon)((ITopologicalOperator)polygon).Intersect(boundaryPolygon, esriGeometryDimension.esriGeometry2Dimension);
                        // Projected to the map's spatial reference so the element is drawn in the
                        // right place.
                        GeometryUtils.Project(polygon, context.DefaultMapContext.Map);
                        // Only the outline is drawn, so neighbouring and overlapping cells stay
                        // visible on top of each other.
                        var boundaryGeometry = GeometryUtils.GetBoundary(polygon);
                        IElement boundaryLineElement = GraphicalUtils.CreateLineElement(boundaryGeometry, boundaryLineSymbol);
                        context.DefaultMapContext.AddElement(boundaryLineElement);
                    }
                }
            }
        }

        public void ShowPreMergedPolygonsForLine(Dictionary<string, List<IList<FortuneVector>>> polygonPoints, IPolygon boundaryPolygon, int lineOid)
        {
            string lineOidStr = lineOid.ToString(CultureInfo.InvariantCulture);
            ApplicationContext context = ApplicationContext.Current;
            if (context == null)
            {
                throw new NullReferenceException("Can't get application context");
            }

            if (!this.InputVectorsById.ContainsKey(lineOidStr))
            {
                return;
            }

            boundaryPolygon = GeometryUtils.CopyAndProject(boundaryPolygon, this.SpatialReference);

            var r = new Random(DateTime.Now.Millisecond);
            IRgbColor color = GraphicalUtils.CreateColor(r.Next(255), r.Next(255), r.Next(255));
            var boundaryLineSymbol = (ISimpleLineSymbol)GraphicalUtils.CreateSimpleLineSymbol(
                esriSimpleLineStyle.esriSLSSolid,
                1d,
                color);
            List<IList<FortuneVector>> vectors;
            // A line known to InputVectorsById may still have no pre-merged entry; then nothing is
            // drawn.
            if (!polygonPoints.TryGetValue(lineOidStr, out vectors))
            {
                return;
            }

            // Each inner list is the vertex sequence of one polygon, in the order the polygon is
            // built.
            foreach (IList<FortuneVector> segmentVectors in vectors)
            {
                IPolygon polygon;
                polygon = GeometryUtils.CreatePolygon(
                    segmentVectors.Select(
                        p =>
                        {
                            return new PointClass { X = p.X, Y = p.Y, SpatialReference = this.SpatialReference };
                        }));
                polygon = (IPolygon)((ITopologicalOperator)polygon).Intersect(boundaryPolygon, esriGeometryDimension.esriGeometry2Dimension);
                GeometryUtils.Project(polygon, context.DefaultMapContext.Map);
                var boundaryGeometry = GeometryUtils.GetBoundary(polygon);
                IElement boundaryLineElement = GraphicalUtils.CreateLineElement(boundaryGeometry, boundaryLineSymbol);
                context.DefaultMapContext.AddElement(boundaryLineElement);
            }
        }

        public void ShowMergedPolygonsForLine(Dictionary<string, List<IPolygon>> polygons, IPolygon boundaryPolygon, int lineOid)
        {
            string lineOidStr = lineOid.ToString(CultureInfo.InvariantCulture);
            ApplicationContext context = ApplicationContext.Current;
            if (context == null)
            {
                throw new NullReferenceException("Can't get application context");
            }

            if (!this.InputVectorsById.ContainsKey(lineOidStr))
            {
                return;
            }

            boundaryPolygon = GeometryUtils.CopyAndProject(boundaryPolygon, this.SpatialReference);

            var r = new Random(DateTime.Now.Millisecond);
            IRgbColor color = GraphicalUtils.CreateColor(r.Next(255), r.Next(255), r.Next(255));
            var boundaryLineSymbol = (ISimpleLineSymbol)GraphicalUtils.CreateSimpleLineSymbol(
                esriSimpleLineStyle.esriSLSSolid,
                1d,
                color);

            List<IPolygon> polygons2;
            // As above, a line without merged polygons draws nothing.
            if (!polygons.TryGetValue(lineOidStr, out polygons2))
            {
                return;
            }

            foreach (IPolygon p2 in polygons2)
            {
                // The stored polygon is copied first, and the copy is what gets clipped and
                // projected.
                IPolygon polygon = GeometryUtils.CreateCopy(p2);
                polygon = (IPolygon)((ITopologicalOperator)polygon).Intersect(boundaryPolygon, esriGeometryDimension.esriGeometry2Dimension);
                GeometryUtils.Project(polygon, context.DefaultMapContext.Map);
                var boundaryGeometry = GeometryUtils.GetBoundary(polygon);
                IElement boundaryLineElement = GraphicalUtils.CreateLineElement(boundaryGeometry, boundaryLineSymbol);
                context.DefaultMapContext.AddElement(boundaryLineElement);
            }
        }
    }
}
