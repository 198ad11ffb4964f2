/*
 * Base for catchment samplers. It checks MaxDistance, turns a null, empty or zero-area catchment
 * into a null result, and passes any other geometry to the subclass to build a representation
 * geometry.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    public abstract class HeCatchmentGeometrySampler
    {
        public double MaxDistance { get; set; }

        public CatchmentFeatureRelativePosition RelativePosition { get; set; }

        public IGeometry ConstructRepresentationGeometry(IGeometry catchmentGeometryForConnectionPoint)
        {
            Validate();

            // The emptiness test runs first, so the IArea cast is only reached for a non-empty
            // geometry, which must then be an area type.
            if (catchmentGeometryForConnectionPoint.IsNullOrEmpty() ||
                ((IArea)catchmentGeometryForConnectionPoint).Area == 0)
            {
                return null;
            }

            return DoConstructRepresentationGeometry(catchmentGeometryForConnectionPoint);
        }

        protected abstract IGeometry DoConstructRepresentationGeometry(IGeometry catchmentGeometryForConnectionPoint);

        private void Validate()
        {
            // Only negative values are rejected. Zero, which is also the default for an unset
            // double, passes.
            if (MaxDistance < 0)
            {
                throw new System.InvalidOperationException("Max distance is not specified");
            }
        }
    }
}
