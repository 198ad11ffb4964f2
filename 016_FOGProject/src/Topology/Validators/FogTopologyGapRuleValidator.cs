/*
 * Checks the AreaNoGap rule by uniting the polygons of all the rule's feature classes, clipped to
 * CurrentExtent when one is set, and treating every interior ring of that union as a gap. Gaps
 * smaller than the rule's area become errors; each error lists the features of each class that
 * intersect it. Validate checks the rule type, calls Initialize to reset Errors and the progress
 * bar, and then runs ValidateAreaNoGaps. JoinAllTopologyClassesIntoPolygon also builds a spatial
 * index per class, and those indexes are used afterwards to find the involved OIDs for each error
 * polygon.
 */
namespace FOG.Project.Topology.Validators
{
    using System.Collections.Generic;
    using System.Linq;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Common.Utilities;
    using FOG.Interfaces;

    /// <summary>
    /// Instance of this class oversees topology rule: AreaNoGap
    /// </summary>
    public sealed class FogTopologyGapRuleValidator : FogTopologyRuleValidator
    {
        public FogTopologyGapRuleValidator(IFogElementGeometryValidator geometryValidator, IQuickIntersectionClassConstructor intersectionConstructor)
            : base(geometryValidator, intersectionConstructor)
        { }

        /// <summary>
        /// Validates AreaNoGap rule.
        /// </summary>
        public override void Validate()
        {
            // Rule must be assigned before Validate; it has to be an IFogTopologyGapRule or an
            // InvalidOperationException is thrown.
            var rule = Rule;
            if (rule == null)
            {
                throw new System.InvalidOperationException("Rule is not initialized");
            }

            if (!(rule is IFogTopologyGapRule))
            {
                throw new System.InvalidOperationException("Rule must be of IFogTopologyGapRule type");
            }

            // Must run before ProgressDialog and Errors are used below, since it creates the error
            // collection and ensures a progress bar exists.
            Initialize();

            ValidateAreaNoGaps(rule as IFogTopologyGapRule);
        }

        /// <summary>
        /// A single-element array reused for every non-multipart gap, so its content is overwritten
        /// by the next ConvertGapToErrorPolygons call; the loop below uses each result fully before
        /// asking for the next.
        /// </summary>
        private IPolygon[] m_defaultSinglePolygonWrapping = new IPolygon[1];

        private void ValidateAreaNoGaps(IFogTopologyGapRule rule)
        {
            // The estimate is a feature count, while steps are taken once per interior ring, so
            // the two totals need not match.
            ProgressDialog.Initialize(rule.Name, EstimateRequiredStepsCount());

            // Classes with a null feature class are ignored; if none remain, an ArgumentException
            // is thrown.
            var validTopoFeatureClasses = rule.TopologyFeatureClasses.Where(topoFeatureClass => topoFeatureClass.FeatureClass != null).ToList();
            if (!validTopoFeatureClasses.Any())
            {
                ThrowNullFeatureClassesException();
            }

            // Unite for each class, put all in one polygon
            // Indexing each class and remembering for 
            Dictionary<IFogTopologyFeatureClass, FogSpatialIndexQuery> indexedFeatureClasses;
            // A union with nothing in it ends validation with no errors.
            IPolygon4 fullPolygon = JoinAllTopologyClassesIntoPolygon(validTopoFeatureClasses, out indexedFeatureClasses);
            if (fullPolygon.IsNullOrEmpty())
                return;

            ISpatialReference workingSpatialRef = fullPolygon.SpatialReference;
            esriUnits calculationUnit;
            // Changing min area to calculation units
            if (fullPolygon.SpatialReference is IGeographicCoordinateSystem)
            {
                calculationUnit = esriUnits.esriDecimalDegrees;
            }
            else
            {
                calculationUnit = esriUnits.esriMeters;
            }
            double minAreaInCalculationUnits = CommonUtils.ConvertUnit(rule.Area, esriUnits.esriMeters, calculationUnit);

            // Each exterior ring of the union owns its interior rings, and every interior ring is
            // a hole between features, i.e. a candidate gap.
            IGeometryCollection fullPolygonExtBag = (IGeometryCollection)fullPolygon.ExteriorRingBag;
            for (int i = 0; i < fullPolygonExtBag.GeometryCount; i++)
            {
                IRing extRing = fullPolygonExtBag.get_Geometry(i) as IRing;
                 IGeometryCollection fullPolygonIntBag = (IGeometryCollection)fullPolygon.get_InteriorRingBag(extRing);
                 for (int j = 0; j < fullPolygonIntBag.GeometryCount; j++)
                 {
                     ProgressDialog.Step();
                     
                     // Get interior ring
                    IRing interiorRing = (IRing)fullPolygonIntBag.get_Geometry(j);

                    // Make polygon from it
                    IPolygon[] resultErrorPolygons = ConvertGapToErrorPolygons(interiorRing, minAreaInCalculationUnits, workingSpatialRef);
                    // Null means the gap is at least the minimum area or collapses to an empty
                    // polygon.
                    if (resultErrorPolygons != null)
                    {
                        foreach (var polygon in resultErrorPolygons)
                        {
                            var error = new FogTopologyError { Rule = rule, Shape = polygon };
                            // Each class's index is queried with the error polygon; classes with
                            // no intersecting features add nothing to the error.
                            foreach (var pair in indexedFeatureClasses)
                            {
                                var spatialIndex = pair.Value;
                                var tFeatureClass = pair.Key;
                                int[] intersectingOids = spatialIndex.GetIntersectingFeatureOids(polygon);
                                if (intersectingOids != null && intersectingOids.Length > 0)
                                {
                                    error.AddInvolvedOidsOfClass(tFeatureClass, intersectingOids);
                                }
                            }
                            this.Errors.Add(error);
                        }
                    }
                 }
            }
        }

        /// <summary>
        /// Converts input gap ring to error polygons
        /// </summary>
        /// <param name="interiorRing">Gap</param>
        /// <param name="minArea">Min area (polygon is error polygon if it is smaller)</param>
        /// <param name="workingSpatialRef">Spatial reference of ring</param>
        /// <returns></returns>
        private IPolygon[] ConvertGapToErrorPolygons(IRing interiorRing, double minArea, ISpatialReference workingSpatialRef)
        {
            // The absolute value is taken because an interior ring's area can come out negative
            // from its orientation; with minArea 10, an area of -4 gives 4 and is an error, while
            // 10 is not.
            double ringArea = System.Math.Abs(((IArea)interiorRing).Area);
            if (ringArea >= minArea)
                return null;

            IPolygon gapPolygon = RingToPolygon(interiorRing, workingSpatialRef);
            if (gapPolygon.IsEmptyArea())
            {
                return null;
            }

            // A multipart result yields one error polygon per part.
            if (gapPolygon.IsMultipart())
            {
                return ((IPolygon4)gapPolygon).ExplodePolygonToSinglePartPolygons().ToArray();
            }
            else
            {
                m_defaultSinglePolygonWrapping[0] = gapPolygon;
                return m_defaultSinglePolygonWrapping;
            }
        }

        /// <summary>
        /// Joins all classes into one polygon
        /// </summary>
        /// <param name="validTopoFeatureClasses">Valid topology feature classes</param>
        /// <param name="indexedFeatureClasses">Output spatial indexes of the feature classes</param>
        private IPolygon4 JoinAllTopologyClassesIntoPolygon(IEnumerable<IFogTopologyFeatureClass> validTopoFeatureClasses, out Dictionary<IFogTopologyFeatureClass, FogSpatialIndexQuery> indexedFeatureClasses)
        {
            // The bag is created lazily with the spatial reference of the first class that yields
            // a non-empty union, and the final union is built in that reference.
            IGeometryCollection geometryBag = null;
            indexedFeatureClasses = null;

            foreach (var topoFeatureClass in validTopoFeatureClasses)
            {
                IFeatureClass featureClass = topoFeatureClass.FeatureClass;
                ProgressDialog.Message = FogTopologyFeatureClass.GetFeatureClassName(featureClass);
                ISpatialReference spatialReference = featureClass.GetSpatialReference();

                IQueryFilter filterForExtent = null;
                IEnvelope copiedEnvelope = null;

                // If extent exists
                if (!CurrentExtent.IsNullOrEmpty())
                {
                    // The extent is projected into each class's reference, and the filter fetches
                    // only the shape field.
                    copiedEnvelope = CurrentExtent.CopyAndProject<IEnvelope>(spatialReference);
                    filterForExtent = new SpatialFilterClass
                    {
                        Geometry = copiedEnvelope,
                        GeometryField = featureClass.ShapeFieldName,
                        SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects,
                        SubFields = featureClass.ShapeFieldName
                    };
                }

                if (indexedFeatureClasses == null)
                {
                    indexedFeatureClasses = new Dictionary<IFogTopologyFeatureClass, FogSpatialIndexQuery>();
                }

                // Create spatial index class for caching shapes of each feature
                if (!indexedFeatureClasses.ContainsKey(topoFeatureClass))
                {
                    // The index is built even when the class's union turns out empty, so every
                    // valid class can still report involved OIDs.
                    FogSpatialIndexQuery spatialIndex = FogSpatialIndexQuery.CreateForEntireClass(featureClass, null, copiedEnvelope);
                    indexedFeatureClasses.Add(topoFeatureClass, spatialIndex);
                }
                
                // Making polygon out of feature class
                IPolygon joinedPolygon = GeometryUtils.MakePolygonUnion(featureClass, filterForExtent);
                if (!joinedPolygon.IsNullOrEmpty())
                {
                    if (geometryBag == null)
                    {
                        // Use common geometry bag for all results
                        geometryBag = new GeometryBagClass { SpatialReference = spatialReference };
                    }
                    geometryBag.AddGeometry(joinedPolygon, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
                }
            }

            // Null is returned when no class produced a polygon.
            if (geometryBag == null)
                return null;

            // Union into one polygon
            ISpatialReference workingSpatialRef = ((IGeometryBag)geometryBag).SpatialReference;
            var fullPolygon = new PolygonClass { SpatialReference = workingSpatialRef };
            var topoOperator = (ITopologicalOperator)fullPolygon;
            IEnumGeometry geometryBagAsEnumGeometry = geometryBag as IEnumGeometry;
            topoOperator.ConstructUnion(geometryBagAsEnumGeometry);
            // Snapping puts the union's vertices onto the reference grid before its rings are read
            // as gaps.
            fullPolygon.SnapToSpatialReference();
            return fullPolygon;
        }
    }
}
