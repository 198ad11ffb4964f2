/*
 * Draws Voronoi diagram edges as line graphics on the default map for debugging. Both overloads
 * read the current project through the application context and throw InvalidOperationException
 * when there is none. Each edge becomes a two-point polyline in the project's calculation spatial
 * reference. The edge's vertices are translated back by the centroid, and the line is projected
 * into the map's spatial reference before it is added as an element. The first overload takes
 * edges from a Fortune Voronoi graph and filters them by extent. The second takes simple line
 * edges whose coordinates are scaled by a multiplier, and it skips edges flagged Ignore.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem;
using FOG.Common.Utilities;
using FOG.Interfaces;
using Thiessen.Core.Linear.AddAlgorithm;
using Thiessen.Core.Classic.Diagrams;
using Thiessen.Core.Classic.Fortune;

namespace FOG.Common.ThiessenPolygonBuilder.Auxiliary
{
    internal static class MapVisualizer
    {
        #region Major Methods

        public static void DebugShowAreasOnScreen(Extent extent, FortuneVector centroid, VoronoiGraph voronoiGraph)
        {
            ApplicationContext applicationContext = ApplicationContext.Current;

            if (applicationContext == null)
            {
                throw new InvalidOperationException("Failed to get application context");
            }

            IFogExtension fogExtension = applicationContext.GetFogExtension();
            ICalveNia project = fogExtension.ProjectRepository.CurrentProject;
            // A single symbol is created once and shared by every element added in the loop.
            ISimpleLineSymbol voronoiEdgeSymbol = (ISimpleLineSymbol)GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 2, 0);

            foreach (FortuneVoronoiEdge edge in voronoiGraph.Edges)
            {
                // The extent is tested against the raw vertices before the centroid is added, so
                // it must be given in the same centroid-relative frame as the graph. An edge is
                // dropped if either end falls outside it.
                if (!extent.ContainsPoint(edge.FromVertex) || !extent.ContainsPoint(edge.ToVertex))
                {
                    continue;
                }

                IPolyline edgeGeometry = new PolylineClass();
                // The spatial reference is set before the points are built so both vertices share
                // it, letting the later projection convert from calculation coordinates.
                edgeGeometry.SpatialReference = project.Structure.CalculationSpatialReference;

                IPoint fromPoint = new PointClass();
                fromPoint.SpatialReference = edgeGeometry.SpatialReference;
                FortuneVector fromVertex = edge.FromVertex;
                // The graph stores coordinates relative to the centroid; for example vertex (5,
                // -3) with centroid (1000, 2000) is placed at (1005, 1997).
                fromPoint.PutCoords(fromVertex.X + centroid.X, fromVertex.Y + centroid.Y);

                IPoint toPoint = new PointClass();
                toPoint.SpatialReference = edgeGeometry.SpatialReference;
                FortuneVector vToVertex = edge.ToVertex;
                toPoint.PutCoords(vToVertex.X + centroid.X, vToVertex.Y + centroid.Y);
                
                ((IPointCollection)edgeGeometry).AddPoint(fromPoint, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
                ((IPointCollection)edgeGeometry).AddPoint(toPoint, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
                // Projecting into the map's spatial reference makes the line overlay the displayed
                // data when the calculation reference differs.
                GeometryUtils.Project(edgeGeometry, applicationContext.DefaultMapContext.Map);

                IElement sideNormElement = GraphicalUtils.CreateLineElement(edgeGeometry, voronoiEdgeSymbol);
                applicationContext.DefaultMapContext.AddElement(sideNormElement, 0);
            }
        }

        /// <summary>
        /// Unlike the first overload, this one applies no extent test; the Ignore flag is the only
        /// filter.
        /// </summary>
        public static void DebugShowAreasOnScreen(Extent extent, FortuneVector centroid, IList<SimpleLineEdge> simpleEdges, double multiplier)
        {
            ApplicationContext applicationContext = ApplicationContext.Current;

            if (applicationContext == null)
            {
                throw new InvalidOperationException("Failed to get application context");
            }

            IFogExtension fogExtension = applicationContext.GetFogExtension();
            ICalveNia project = fogExtension.ProjectRepository.CurrentProject;
            ISimpleLineSymbol voronoiEdgeSymbol = (ISimpleLineSymbol)GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 2, 0);

            foreach (SimpleLineEdge edge in simpleEdges)
            {
                if (edge.Ignore)
                {
                    continue;
                }

                IPolyline edgeGeometry = new PolylineClass();
                edgeGeometry.SpatialReference = project.Structure.CalculationSpatialReference;

                IPoint fromPoint = new PointClass();
                fromPoint.SpatialReference = edgeGeometry.SpatialReference;
                SimpleVector fromVertex = edge.VVertexA;
                // Coordinates are divided by the multiplier before the centroid shift, e.g. vertex
                // (250, 100), multiplier 100 and centroid (1000, 2000) give (1002.5, 2001). A zero
                // multiplier yields infinite or NaN coordinates under double arithmetic rather
                // than an exception.
                fromPoint.PutCoords(fromVertex.X / multiplier + centroid.X, fromVertex.Y / multiplier + centroid.Y);

                IPoint toPoint = new PointClass();
                toPoint.SpatialReference = edgeGeometry.SpatialReference;
                SimpleVector vToVertex = edge.VVertexB;
                toPoint.PutCoords(vToVertex.X / multiplier + centroid.X, vToVertex.Y / multiplier + centroid.Y);

                ((IPointCollection)edgeGeometry).AddPoint(fromPoint, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
                ((IPointCollection)edgeGeometry).AddPoint(toPoint, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
                GeometryUtils.Project(edgeGeometry, applicationContext.DefaultMapContext.Map);

                IElement sideNormElement = GraphicalUtils.CreateLineElement(edgeGeometry, voronoiEdgeSymbol);
                applicationContext.DefaultMapContext.AddElement(sideNormElement, 0);
            }
        }

        #endregion
    }
}
