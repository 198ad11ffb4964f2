/*
 * Finds the existing manhole feature nearest to a point within SnappingTolerance. The manholes
 * layer comes from Structure, and a search area is built around the point. Each feature found
 * there is compared by its distance to the point projected into the feature class, and the closest
 * is kept. Structure must be set before calling. MapSpatialReference is used only when the
 * tolerance is positive.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Extension.Network;
using FOG.Interfaces;

namespace Fog.Extension.Network.Design
{
    class FogExistingManholeSnapper
    {
        #region Properties
        public double SnappingTolerance { get; set; }

        public ISpatialReference MapSpatialReference { get; set; }

        public IFogStructure Structure { get; set; }
        #endregion

        #region Snapping

        public IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
        {
            var manholesLayer = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var gdbClass = manholesLayer.ESRIFeatureClass;

            var projectedOriginMnp = GeometryUtils.CopyAndProject(currentManholePoint, gdbClass);

            // Создаём точку проверки с учётом допуска
            IGeometry snappingArea = currentManholePoint.CreateCopy();
            double dblTolerance = SnappingTolerance;
            // With a tolerance of zero or less the search area stays the bare point, so only
            // features touching it can match.
            if (dblTolerance > 0)
            {
                snappingArea = currentManholePoint.CreateCopy().CreateCirclePolygon(dblTolerance);
                snappingArea.Project(this.MapSpatialReference);
            }
            
            // Whether it is a point or a circle, the area is calibrated and projected into the
            // feature class before the spatial filter is built from it.
            snappingArea.Calibrate(gdbClass);
            snappingArea.Project(gdbClass);
            var filter = GdbUtils.CreateSpatialFilter(snappingArea, gdbClass);

            ExistingManholeReference result = null;
            var min = double.MaxValue;
            using (var rows = FOGCursor.MakeSearchCursor(gdbClass, filter, true))
            {
                foreach (IFeature feature in rows.Features)
                {
                    var point = feature.Shape as IPoint;

                    var distance = GeometryUtils.GetDistanceBetweenTwoPoints(projectedOriginMnp, point);
                    // Only a strictly smaller distance replaces the current best, so on ties the
                    // feature returned first is kept.
                    if (distance >= min)
                        continue;

                    min = distance;
                    var manholeId = manholesLayer.GetRowValue<string>(feature, StructureConstants.Manholes.MANHOLE_ID);
                    // One result object is created on the first match and then overwritten for
                    // each closer feature.
                    if (result == null)
                    {
                        result = new ExistingManholeReference(feature.ShapeCopy as IPoint)
                        {
                            FeatureOid = feature.OID,
                            FeatureId = manholeId
                        };
                    }
                    else
                    {
                        result.Location = feature.ShapeCopy as IPoint;
                        result.FeatureOid = feature.OID;
                        result.FeatureId = manholeId;
                    }
                }
            }

            // Null when no feature falls inside the search area.
            return result;
        }

        #endregion
    }
}
