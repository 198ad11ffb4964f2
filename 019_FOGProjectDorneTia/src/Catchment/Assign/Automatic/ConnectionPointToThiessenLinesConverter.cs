#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Catchment.Assign.Thiessen;

#endregion

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    /// <summary>Converts connection point geometries into geometries appropriate for input to the Thiessen polygon/dynamic
    /// segment engine.</summary>
    public class ConnectionPointToThiessenLinesConverter
    {
        /// <summary>Gets or sets the structure into which this element belongs.</summary>
        public IFogStructure Structure { get; set; }

        /// <summary>Gets or sets the piper connection point element.</summary>
        public IFogElement ConnectionPointElement { get; set; }

        /// <summary>Given the connection point features, creates a collection of objects suitable for input to the Thiessen
        /// generator engine.</summary>
        /// <param name="connectionPointFeatureCursor">Cursor set to all the connection point features in the global domain.</param>
        /// <param name="boundingPolygon">The area to which connection points should be clipped.</param>
        /// <param name="tolerance">The distance tolerance to clip to. Also any resulting geometries whose
        /// lengths come out shorter than this value are excluded from the generated Thiessen lines collection.</param>
        /// <returns>Returns a collection of Thiessen input lines.</returns>
        public IEnumerable<HeThiessenInputLine> MakeThiessenLinesCollection(FOGCursor connectionPointFeatureCursor,
                                                                            IPolygon boundingPolygon,
                                                                            double tolerance)
        {
            // Connection points without an ID, or clipped away by the boundary, are left out, so
            // the result can hold fewer lines than the cursor has features.
            var thiessenLines = new List<HeThiessenInputLine>();

            // A null boundary, or one that is not a topological operator, disables clipping; every
            // line is then kept as within the boundary.
            var boundaryTopologicalOperator = boundingPolygon as ITopologicalOperator;

            foreach (IFeature connectionPointFeature in connectionPointFeatureCursor.Features)
            {
                int oid = connectionPointFeature.OID;

                string id = ConnectionPointElement.GetRowValue<string>(
                    connectionPointFeature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);

                HeSewerType sewerType = ConnectionPointElement.GetNullableRowValue<HeSewerType>(
                    connectionPointFeature, HeStructureConstants.ConnectionPoints.TYPE) ?? HeSewerType.Unknown;

                // The ID is read before the check so the skip covers both null and empty IDs; the
                // sewer type falls back to Unknown when the field is null.
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }

                // ShapeCopy is used so that the later projection never alters the stored feature
                // geometry.
                var feShape = connectionPointFeature.ShapeCopy as IPolyline;

                bool isLineWithinBoundary = true;
                IGeometry intersectedGeometry = feShape;
                if (boundaryTopologicalOperator != null)
                {
                    intersectedGeometry = IntersectGeometrySafe(boundaryTopologicalOperator, feShape);
                    // Pieces shorter than the tolerance count as outside; with tolerance 0.5, a
                    // clipped length of 0.3 drops the line.
                    if (intersectedGeometry.IsNullOrEmpty() ||
                        ((intersectedGeometry is ICurve) && ((ICurve)intersectedGeometry).Length < tolerance))
                    {
                        isLineWithinBoundary = false;
                    }
                }

                // Only a polyline result is kept. Without a boundary, intersectedGeometry is the
                // unclipped feature shape, so the whole line is added.
                if (isLineWithinBoundary && (intersectedGeometry is IPolyline))
                {
                    ((ISpatialIndex)intersectedGeometry).AllowIndexing = true;

                    // Lines are projected into the calculation spatial reference so all Thiessen
                    // input shares one coordinate system.
                    GeometryUtils.Project(intersectedGeometry, Structure.CalculationSpatialReference);

                    var thiessenLine = 
                        new HeThiessenInputLine(
                            oid,
                            FOG.Common.ThiessenPolygonBuilder.CoreGeometry.EsriEngineGeometryFactory.EsriDefault.CreateEngineShape((IPolyline)intersectedGeometry))
                            {
                                Id = id,
                                SewerType = sewerType
                            };

                    thiessenLines.Add(thiessenLine);
                }
            }

            return thiessenLines;
        }

        /// <summary>
        /// The first Intersect failure is not thrown; it goes to the retry path.
        /// </summary>
        private IGeometry IntersectGeometrySafe(ITopologicalOperator boundaryTopologicalOperator,
                                                IPolyline esriPolyline)
        {
            try
            {
                return boundaryTopologicalOperator.Intersect(esriPolyline, esriGeometryDimension.esriGeometry1Dimension);
            }
            catch
            {
                return HandleErroneousGeometryIntersection(boundaryTopologicalOperator, esriPolyline);
            }
        }

        /// <summary>
        /// Retries Intersect up to 5 more times, 100 ms apart (up to about 0.5 s in all), then
        /// throws with the last error as inner exception.
        /// </summary>
        private IGeometry HandleErroneousGeometryIntersection(ITopologicalOperator boundaryTopologicalOperator,
                                                                       IPolyline esriPolyline)
        {
            Exception lastError = null;

            for (int counter = 0; counter < 5; counter++)
            {
                try
                {
                    return boundaryTopologicalOperator.Intersect(esriPolyline,esriGeometryDimension.esriGeometry1Dimension);
                }
                catch (Exception exc)
                {
                    lastError = exc;
                    Thread.Sleep(100);
                }
            }
            throw new Exception("Can't intersect geometries", lastError);
        }
    }
}
