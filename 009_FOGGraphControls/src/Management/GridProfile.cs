/*
 * Builds a ground-level profile along a chain of pipes by sampling a raster grid. GetProfileByGrid
 * creates a GridTerrain from RasterLayer and MapSpatialReference. GetPointsToProfile walks the
 * pipes in order and places sample locations with their distance along the profile.
 * FillProfileByGrid then receives those locations and index-matched terrain points, which are read
 * back as 2D points. CurrentProjectSpatialReference is read while sampling, so all three
 * properties are used by each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Terrain;
using FOG.Interfaces;

namespace FOG.GraphControls.Management
{
    /// <summary>
    /// This class represents longitudinal profile grid features
    /// </summary>
    public sealed class GridProfile
    {
        #region Public Members

        /// <summary>
        /// Gets or sets the current project spatial reference
        /// </summary>
        public ISpatialReference CurrentProjectSpatialReference { get; set; }
        /// <summary>
        /// Gets or sets the raster layer
        /// </summary>
        public IRasterLayer RasterLayer { get; set; }
        /// <summary>
        /// Gets or sets the map spatial reference project
        /// </summary>
        public ESRI.ArcGIS.Geometry.ISpatialReference MapSpatialReference { get; set; }

        /// <summary>
        /// Builds a point 2d list of grid profile from the given profile dataset
        /// </summary>
        internal IList<IPoint2D> GetProfileByGrid(ILongitudinalProfileDataset profileDataset)
        {
            IPipeArray pipes = profileDataset.Pipes;
            // With no pipes the result is an empty list, and no GridTerrain is built.
            if (pipes.Count == 0)
            {
                return new List<IPoint2D>();
            }

            GridTerrain gridTerrain = new GridTerrain(RasterLayer, MapSpatialReference);

            List<ProfileTerrainMeasurementPoint> measurements = GetPointsToProfile(profileDataset, gridTerrain);
            List<GridTerrain.TerrainPoint> terrainPoints = new List<GridTerrain.TerrainPoint>();
            for (int i = 0; i < measurements.Count; i++)
            {
                terrainPoints.Add(new GridTerrain.TerrainPoint(measurements[i].LengthAlongProfile, measurements[i].TerrianLevel));
            }

            // Locations and terrainPoints share indexes, so entry i of each describes the same
            // sample.
            gridTerrain.FillProfileByGrid(measurements.Select(p => p.Location).ToList(), terrainPoints);

            List<IPoint2D> returnProfile = new List<IPoint2D>();
            for (int i = 0; i < terrainPoints.Count; i++)
                returnProfile.Add(new GraphControls.CoordinatePrimitive.Point2D(terrainPoints[i].X, terrainPoints[i].Y));
            return returnProfile;
        }

        /// <summary>
        /// Build an array description of the points to profile 
        /// </summary>
        private List<ProfileTerrainMeasurementPoint> GetPointsToProfile(ILongitudinalProfileDataset profileDataset, GridTerrain gridTerrain)
        {
            IPipeArray pipes = profileDataset.Pipes;
            IManholeArray manholes = profileDataset.Manholes;
            List<ProfileTerrainMeasurementPoint> points = new List<ProfileTerrainMeasurementPoint>();
            // The step is cell width plus cell height in profile units; for 10 x 10 cells it is
            // 20.
            double gridDiagonal = gridTerrain.CellWidth + gridTerrain.CellHeight;

            try
            {
                ISpatialReference regionSpatialReference = gridTerrain.RasterSpatialReference;
                ISpatialReference groupGeomSpatialReference = CurrentProjectSpatialReference;

                double distance = 0.0;
                for (int i = 0; i < pipes.Count; i++)
                {
                    IPipeObject pipeObject = pipes[i];
                    // Pipe i runs from manhole i to manhole i + 1, so the manhole array needs one
                    // more entry than the pipe array; otherwise the index throws and the catch
                    // returns the samples gathered so far.
                    IManholeObject fromManhole = manholes[i];
                    IManholeObject toManhole = manholes[i + 1];

                    // A polyline drawn against the from-to manhole order is reversed, so sampling
                    // starts at the from manhole.
                    bool isReverse = !FOG.Common.GeometryUtils.IsPolylineDirectionFromTo((IPolyline)pipeObject.AssociatedGeometry, (IPoint)fromManhole.AssociatedGeometry, (IPoint)toManhole.AssociatedGeometry);
                    IPolyline polyline = GeometryUtils.CopyAndProject((IPolyline)pipeObject.AssociatedGeometry, groupGeomSpatialReference);
                    if (isReverse)
                        polyline.ReverseOrientation();

                    // This rescales the step from the pipe's stated length to the projected
                    // geometry length. With a step of 20, a polyline length of 95 and a pipe
                    // length of 100, sampleDistance is 19 and fullSamples is 5. Samples lie at 0,
                    // 19 … 76 on the geometry and at distance + 0, 20 … 80 along the profile.
                    double sampleDistance = gridDiagonal * polyline.Length / pipeObject.Length;
                    int fullSamples = (int)Math.Ceiling(polyline.Length / sampleDistance);

                    for (int fullIndex = 0; fullIndex < fullSamples; fullIndex++)
                    {
                        ProfileTerrainMeasurementPoint measurementPoint = new ProfileTerrainMeasurementPoint();
                        IPoint point = new ESRI.ArcGIS.Geometry.PointClass();
                        polyline.QueryPoint(esriSegmentExtension.esriNoExtension, fullIndex * sampleDistance, false, point);
                        // Points are sampled in the project reference but stored in the raster's
                        // reference for the grid lookup.
                        measurementPoint.Location = GeometryUtils.Project(point, regionSpatialReference);
                        measurementPoint.LengthAlongProfile = distance + fullIndex * gridDiagonal;
                        // NaN marks the level as not yet known.
                        measurementPoint.TerrianLevel = double.NaN;

                        // A sample is dropped when its profile distance equals that of the last
                        // stored sample.
                        if ((points.Count <= 0) || (measurementPoint.LengthAlongProfile != points[points.Count - 1].LengthAlongProfile))
                            points.Add(measurementPoint);
                    }
                    distance += pipeObject.Length;

                    // Only the last pipe adds its end point. Pipe ends are otherwise covered by
                    // the next pipe's first sample at the same distance.
                    if (i == pipes.Count - 1)
                    {
                        ProfileTerrainMeasurementPoint measurementPoint = new ProfileTerrainMeasurementPoint();
                        IPoint point = new ESRI.ArcGIS.Geometry.PointClass();
                        polyline.QueryToPoint(point);
                        measurementPoint.Location = GeometryUtils.Project(point, regionSpatialReference);
                        measurementPoint.LengthAlongProfile = distance;
                        measurementPoint.TerrianLevel = double.NaN;
                        points.Add(measurementPoint);
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are only traced, so callers may get a partial list of samples.
                System.Diagnostics.Trace.WriteLine(exc.ToString());
            }
            return points;
        }

        private class ProfileTerrainMeasurementPoint
        {
            public IPoint Location { get; set; }
            public double LengthAlongProfile { get; set; }
            public double TerrianLevel { get; set; }
        }
        #endregion
    }
}
