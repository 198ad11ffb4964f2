/*
 * Computes terrain levels for a sequence of points while reporting to a progress bar, and exposes
 * the raster's spatial reference.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface ITerrainCalculator
    {
        IEnumerable<Double> CalculateTerrainLevelsAtPoints(IEnumerable<IPoint> points, IFogProgressBar progressor);
        ISpatialReference RasterSpatialReference { get; }
    }
}
