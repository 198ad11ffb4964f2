using System;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
    /// <summary>Implements logic to determine whether a catchment has enough closeness to a connection point.</summary>
    public class HeCatchmentProximityStrategy
    {
        /// <summary>
        /// Set before validation, so a failed Validate is not run again on later calls.
        /// </summary>
        private bool m_isInitialized;
        
        /// <summary>Gets or sets the maximum distance to assign.</summary>
        public double MaxDistance { get; set; }

        /// <summary>Gets or sets the relative position.</summary>
        public CatchmentFeatureRelativePosition RelativePosition { get; set; }

        public HeCatchmentDistanceMeasurer Measurer { get; set; }

        public HeCatchmentGeometrySampler GeometrySampler { get; set; }

        /// <summary>
        /// Pushes MaxDistance and RelativePosition into the measurer and sampler once; later
        /// changes to these properties do not reach them.
        /// </summary>
        private void Initialize()
        {
            m_isInitialized = true;

            Validate();

            Measurer.MaxDistance = MaxDistance;
            Measurer.RelativePosition = RelativePosition;

            GeometrySampler.MaxDistance = MaxDistance;
            GeometrySampler.RelativePosition = RelativePosition;
        }

        /// <summary>
        /// Both collaborators must be set before first use, and MaxDistance must not be negative.
        /// </summary>
        private void Validate()
        {
            if (MaxDistance < 0)
            {
                throw new System.InvalidOperationException("Max distance is not specified");
            }

            if (Measurer == null)
            {
                throw new System.InvalidOperationException("Measurer is not specified");
            }

            if (GeometrySampler == null)
            {
                throw new System.InvalidOperationException("GeometrySampler is not specified");
            }
        }
        
        /// <summary>Converts the given catchment geometry as it pertains to the given connection point into a representation geometry that can be used to estimate proximity.</summary>
        /// <param name="catchmentGeometryForConnectionPoint">The catchment geometry for connection point.</param>
        public IGeometry ConstructRepresentationGeometry(IGeometry catchmentGeometryForConnectionPoint)
        {
            // Lazy initialization on first call of either public method.
            if (!m_isInitialized)
            {
                Initialize();
            }

            return GeometrySampler.
                              ConstructRepresentationGeometry(catchmentGeometryForConnectionPoint);
        }

        /// <summary>Gets the distance between a given catchment and a connection point.</summary>
        /// <param name="catchmentGeometryForConnectionPoint">The catchment representation geometry.</param>
        /// <param name="conPointGeometry">Connection point geometry.</param>
        /// <returns>The distance, or NaN if the catchment is not near enough.</returns>
        public double GetDistanceToConnectionPoint(IGeometry catchmentGeometryForConnectionPoint, 
                                                   IPolyline conPointGeometry)
        {
            if (!m_isInitialized)
            {
                Initialize();
            }

            return Measurer.GetDistanceToConnectionPoint(catchmentGeometryForConnectionPoint, 
                                                         conPointGeometry);
        }
    }
}
