/*
 * Holds the state shared by topology rule validators: the rule, an optional extent, the progress
 * bar, the error collection and the injected geometry and intersection helpers. Subclasses
 * implement Validate and must call Initialize before doing work, so that Errors is fresh and
 * ProgressDialog is never null. Static helpers build error exceptions and turn rings into
 * polygons, and EstimateRequiredStepsCount gives the feature total used to size progress.
 */
namespace FOG.Project.Topology.Validators
{
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Common.ProgressBars;
    using FOG.Common.Properties;
    using FOG.Interfaces;

    /// <summary>
    /// Defines rules for validators.
    /// </summary>
    public abstract class FogTopologyRuleValidator : IFogTopologyRuleValidator
    {
        /// <summary>
        /// Only 25 features are allowed to process in a demo mode.
        /// </summary>
        public const int MAX_FEATURE_COUNT_IN_DEMO_MODE = 25;

        /// <summary>
        /// Defines rules for validators.
        /// </summary>
        protected FogTopologyRuleValidator(IFogElementGeometryValidator geometryValidator, IQuickIntersectionClassConstructor intersectionConstructor)
        {
            GeometryValidator = geometryValidator;
            IntersectionConstructor = intersectionConstructor;
        }

        public abstract void Validate();

        /// <summary>
        /// Initializes current validation.
        /// </summary>
        protected void Initialize()
        {
            // A new collection is created for every run, so errors from a previous Validate are
            // dropped; a caller-supplied progress bar is kept, and DummyProgressBar is used only
            // when none was set.
            Errors = new FogTopologyErrors();
            if (ProgressDialog == null)
            {
                ProgressDialog = new DummyProgressBar();
            }
        }

        protected static void ThrowNullFeatureClassesException()
        {
            throw new System.ArgumentException(Resources.TOPOLOGY_NOT_SET_FEATURE_CLASSES_ERROR);
        }

        /// <summary>
        /// Converts ring to polygon.
        /// </summary>
        /// <param name="ring">Ring for converion.</param>
        /// <param name="spatialReference">Spatial reference.</param>
        /// <returns>Polygon</returns>
        protected static IPolygon RingToPolygon(IRing ring, ISpatialReference spatialReference)
        {
            // A null ring gives an empty polygon that carries only the spatial reference.
            var polygon = new PolygonClass();
            polygon.SpatialReference = spatialReference;
            if (ring != null)
            {
                // The copy is snapped and possibly reversed instead of the caller's ring.
                ring = ring.CreateCopy();
                ring.SnapToSpatialReference();
                // Interior rings are reversed into exterior orientation so that the polygon
                // encloses the ring's area instead of describing a hole.
                if (!ring.IsExterior)
                {
                    ring.ReverseOrientation();
                }

                polygon.AddSegmentCollection((ISegmentCollection)ring);
                // Simplify can split the ring into several parts, which is why callers check for
                // multipart results.
                polygon.Simplify(true);
                polygon.BuildSpatialIndex();
            }

            return polygon;
        }

        /// <summary>
        /// Interface for accessing extent which is subject to check / initialized extent in validator.
        /// </summary>
        public IEnvelope CurrentExtent { get; set; }

        /// <summary>
        /// Sums feature counts over the rule's non-null classes, counting only features that
        /// intersect CurrentExtent when it is set; without an extent the filter is null and every
        /// feature is counted. Rule must not be null.
        /// </summary>
        public int EstimateRequiredStepsCount()
        {
            IFogTopologyRule topologyRule = Rule;
            int featureCountOfAllClasses = 0;
            foreach (var fogFeatureClass in topologyRule.TopologyFeatureClasses)
            {
                if (fogFeatureClass != null && fogFeatureClass.FeatureClass != null)
                {
                    IFeatureClass pClass = fogFeatureClass.FeatureClass;
                    ISpatialFilter queryFilter = null;

                    if (!CurrentExtent.IsNullOrEmpty())
                    {
                        ISpatialReference spatialReference = pClass.GetSpatialReference();
                        IGeometry envelope = CurrentExtent.CreateCopy<IEnvelope>();
                        envelope.Project<IGeometry>(spatialReference);

                        string subFields = pClass.ShapeFieldName;
                        // The OID field is added to the subfields only when the class has one.
                        if (pClass.HasOID)
                        {
                            subFields += "," + pClass.OIDFieldName;
                        }
                        queryFilter = GdbUtils.CreateSpatialFilter(subFields, string.Empty, envelope, pClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
                    }

                    featureCountOfAllClasses += pClass.GetFeatureCount(queryFilter);
                }
            }
            return featureCountOfAllClasses;
        }

        /// <summary>
        /// Interface for accessing errors of <see cref="FogTopologyRuleValidator"/>.
        /// </summary>
        public IFogTopologyErrors Errors { get; private set; }

        /// <summary>
        /// Interface for accessing rule which is used for validation.
        /// </summary>
        public IFogTopologyRule Rule { get; set; }

        public IFogProgressBar ProgressDialog { get; set; }

        public IFogElementGeometryValidator GeometryValidator { get; private set; }

        public IQuickIntersectionClassConstructor IntersectionConstructor { get; private set; }
    }
}
