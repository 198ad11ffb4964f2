/*
 * Finds the existing manhole nearest to a point placed on the map, within a snapping tolerance.
 * The caller sets the structure, map spatial reference and tolerance first.
 * FindSnappingExistingManhole then builds a search area, queries the manholes layer with it and
 * keeps the closest returned feature.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Network.Design
{
    /// <summary>
    /// Ищет существующие колодцы по точкам, нанесенным на карту.
    /// </summary>
    internal class FogExistingManholeSnapper
    {
        /// <summary>
        /// Radius of the search circle; at 0 or below, the search area is the point itself.
        /// </summary>
        public double SnappingTolerance { get; set; }
        /// <summary>
        /// The spatial reference the circle is projected to before it is projected to the layer; it
        /// is used only when the tolerance is positive.
        /// </summary>
        public ISpatialReference MapSpatialReference { get; set; }
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Ищет ближайший существующий колодец в пределах допуска привязки.
        /// </summary>
        /// <returns>Ссылка на существующий колодец или <c>null</c></returns>
        public IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
        {            
            // Returns null when the layer query yields no features. The manholes element is
            // indexed with no null check, so the structure must contain it.
            IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureClass manholeClass = manholesElement.ESRIFeatureClass;
            // переводим точку в координаты слоя
            IPoint manholePointInLayerCoord = GeometryUtils.CopyAndProject(currentManholePoint, manholeClass);
            // делаем окружность относительно колодца, в координатах 
            IGeometry buffer = GeometryUtils.CreateCopy(currentManholePoint);
            var tolerance = SnappingTolerance;
            if (tolerance > 0)
            {
                buffer = GeometryUtils.CreateCirclePolygon(GeometryUtils.CreateCopy(currentManholePoint), SnappingTolerance);
                // делаем окружность в координатах карты
                GeometryUtils.Project(buffer, MapSpatialReference);
            }
            GeometryUtils.Calibrate(buffer, manholeClass);            
            // преобразовываем в координаты слоя
            GeometryUtils.Project(buffer, manholeClass);
            // фильтруем колодцы по пространственному фильтру – буферу 
            IQueryFilter filter = GdbUtils.CreateSpatialFilter(buffer, manholeClass);
            // могут возвращаться близлежащие колодцы, но надо выбрать ближайший
            ExistingManholeReference result = null;
            // Holds the smallest distance so far. The comparison is strict, so among equally close
            // manholes the first one read wins; for example, distances 3.0, 1.5 and 1.5 keep the
            // second feature.
            double minDistance = double.MaxValue;
            using (FOGCursor manholeCursor = FOGCursor.MakeSearchCursor(manholeClass, filter, true))
            {
                var manholeFeatures = manholeCursor.Features;                
                string manholeId;
                double distance;
                IPoint manholePoint;
                foreach (IFeature manholeFeature in manholeFeatures)
                {
                    manholePoint = manholeFeature.Shape as IPoint;
                    // Distance is measured from the point projected into layer coordinates, the
                    // same coordinates the feature shapes come from.
                    distance = GeometryUtils.GetDistanceBetweenTwoPoints(manholePointInLayerCoord, manholePoint);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        manholeId = manholesElement.GetRowValue<string>(manholeFeature, StructureConstants.Manholes.MANHOLE_ID);
                        // One result object is created for the first candidate and then
                        // overwritten in place for each closer one, with location, OID and ID
                        // updated together.
                        if (result == null)
                        {
                            result = new ExistingManholeReference(manholeFeature.ShapeCopy as IPoint)
                            {
                                FeatureOid = manholeFeature.OID,
                                FeatureId = manholeId
                            };
                        }
                        else
                        {
                            ((ManholeToCreate) result).Location = manholeFeature.ShapeCopy as IPoint;
                            result.FeatureOid = manholeFeature.OID;
                            result.FeatureId = manholeId;
                        }
                    }
                }
            }
            return result;
        }
    }
}
