/*
 * Checks a polygon before it is used and stops at the first failed check, returning false with a
 * short reason in errorType. The checks run in this order: null, empty, not closed, no exterior
 * ring, and an interior ring with no enclosing exterior ring.
 */
using ESRI.ArcGIS.Geometry;

namespace CalveNia.HE7Flooding2D.Utilities
{
    static class GeometryTools
    {
        /// <summary>
        /// check a polygon for validity
        /// </summary>
        /// <param name="polygon">the polygon</param>
        /// <param name="errorType">error message</param>
        /// <returns>true, if the polygon is ok, else false</returns>
        public static bool CheckPolygonGeometry(IPolygon4 polygon, out string errorType)
        {
            if (polygon == null)
            {
                errorType = "null geometry";
                return false;
            }

            if (polygon.IsEmpty)
            {
                errorType = "empty geometry";
                return false;
            }

            if (!polygon.IsClosed)
            {
                errorType = "is not closed";
                return false;
            }

            // A polygon with zero exterior rings is reported with the same "wrong orientation"
            // text as an orphaned interior ring below.
            if (polygon.ExteriorRingCount < 1)
            {
                errorType = "wrong orientation";
                return false;
            }
            // Every interior ring must belong to an exterior ring
            IGeometryCollection geomCollection = polygon as IGeometryCollection;
            // Every ring of the polygon is visited. Exterior rings pass directly; an interior ring
            // passes only if FindExteriorRing returns a ring that contains it.
            for (int i = 0; i < geomCollection.GeometryCount; i++)
            {
                IGeometry geometry = geomCollection.Geometry[i];
                IRing interiorRing = geometry as IRing;
                if (!interiorRing.IsExterior)
                {
                    IRing exteriorRing = polygon.FindExteriorRing(interiorRing);
                    if (exteriorRing == null)
                    {
                        errorType = "wrong orientation";
                        return false;
                    }
                }
            }
            // errorType is set on every path, as an out parameter requires, and is left empty on
            // success.
            errorType = "";
            return true;
        }
    }
}
