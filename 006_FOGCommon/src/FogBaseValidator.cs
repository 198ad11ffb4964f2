/*
 * Static checks shared by validators: sentinel measurement levels, undetermined statuses, empty
 * collections and empty geometries.
 */
using System.Collections;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Common
{
    public abstract class FogBaseValidator
    {
        public static bool IsLevelValid(double level)
        {
            // double.MinValue, double.MaxValue and NaN count as unset; infinities pass.
            return level != double.MinValue && level != double.MaxValue && !double.IsNaN(level);
        }

        public static bool IsStatusDetermined(short status)
        {
            // Zero, negative values and the NotDefined member all count as undetermined.
            return status > 0 && status != (short) fogMeasurementTypes.fogMeasTypeNotDefined;
        }

        public static bool IsStatusDetermined(fogMeasurementTypes status)
        {
            return IsStatusDetermined((short) status);
        }

        public static bool IsListNotEmpty(ICollection list)
        {
            return list != null && list.Count > 0;
        }

        public static bool IsEmptyGeometry(IGeometry geometry)
        {
            // A null geometry counts as empty.
            return geometry == null || geometry.IsEmpty;
        }
    }
}
