/*
 * Drives polygon construction for lines from an external task definition. BuildPolygons validates
 * the task, collects each line's representing geometry and projects it into the output spatial
 * reference. It then assembles a core builder with a splitter, a topology factory and an
 * aggregator set up with the calculation and output spatial references. After the core build, the
 * finished collection is read back from that aggregator. The two generalize methods need
 * BuildPolygons to have run first, because they use the core builder and replace PolygonCollection
 * with their result, so calls can be chained.
 */
using Thiessen.Construction;
using Thiessen.Construction.Components;
using Thiessen.Definition;
using Thiessen.Topology;
using System.Collections.Generic;
using Thiessen.CoreGeometry;
using System.Diagnostics;

namespace Thiessen
{
    /// <summary>
    /// Build a Thiessen polygons based on wrapper-based classes internally, removes all Arc Runtime's
    /// references
    /// </summary>
    public class ThiessenPolygonBuilderForLines
    {
        private CoreThiessenPolygonBuilderForLines m_internalBuilder;

        public ExternalThiessenTaskDefinition TaskDefinition { get; set; }
        public HashSet<int> ExcludedOids { get { return TaskDefinition.ExcludedOids; } }

        private IThiessenLineCollection ThiessenLineCollection
        {
            get
            {
                return TaskDefinition.ThiessenLineCollection;
            }
        }

        private ISimplifiedThiessenForLineConstructionOptions Options
        {
            get { return TaskDefinition.Options; }
        }

        /// <summary>
        /// The options must be ExtendedThiessenForLineConstructionOptions; any other type fails the
        /// cast.
        /// </summary>
        private ExtendedThiessenForLineConstructionOptions ExtendedOptions 
        {
            get { return (ExtendedThiessenForLineConstructionOptions)Options; }
        }

        private IThiessenLineBindingCollection RepresentingGeometries { get; set; }

        public IThiessenResultPolygonsCollection PolygonCollection { get; private set; }
        /// <summary>
        /// Copied into the core builder during BuildPolygons, so changing it afterwards has no
        /// effect until the next build.
        /// </summary>
        public bool ForceSimplifiedGeneralization { get; set; }

        public IThiessenResultPolygonsCollection BuildPolygons()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            Initialize();
            m_internalBuilder.BuildPolygons();
            PolygonCollection = ExtractPointCollectionFromInternalBuilder();
            return PolygonCollection;
        }

        private IThiessenResultPolygonsCollection ExtractPointCollectionFromInternalBuilder()
        {
            // The cast holds because InitializeInternalBuilder always assigns a
            // RawThiessenDataAggregator.
            return ((RawThiessenDataAggregator) m_internalBuilder.RawDataAggregator).PolygonCollectionAggregator.PolygonCollection;
        }

        private void Initialize()
        {
            TaskDefinition.Validate();
            // Shapes are projected in place before the core builder receives the same binding
            // collection.
            RepresentingGeometries = ThiessenLineCollection.GetRepresentingGeometries();
            foreach (var bindingPair in RepresentingGeometries)
                bindingPair.Shape.Project(ExtendedOptions.OutputSpatialReference);
            InitializeInternalBuilder();
        }

        private void InitializeInternalBuilder()
        {
            var extendedOptions = (ExtendedThiessenForLineConstructionOptions)TaskDefinition.Options;
            m_internalBuilder = new CoreThiessenPolygonBuilderForLines
                                    {
                                        PolygonSplitter = new SubBoundaryConstructor(), 
                                        ForceSimplifiedGeneralization = ForceSimplifiedGeneralization,
                                        TaskDefinition = TaskDefinition.ToCoreDefinition(), 
                                        RepresentingGeometries = RepresentingGeometries,
                                        TopologyFactory = new TopologyFactory(),
                                        RawDataAggregator = new RawThiessenDataAggregator
                                                                {
                                                                    PolygonCollectionAggregator =
                                                                        new ThiessenPolygonCollectionAggregator(),
                                                                    PolygonCollectionConstructor =
                                                                        new PolygonCollectionConstructor
                                                                            {
                                                                                CalculationSpatialReference = extendedOptions.CalculationSpatialReference, 
                                                                                OutputSpatialReference = extendedOptions.OutputSpatialReference
                                                                            }
                                                                }
                                    };
            
        }

        public void GeneralizeRemovingOutsideGeometries()
        {
            // Works on the current PolygonCollection and replaces it; GeneralizeWithRespliting
            // also passes Options to the core builder.
            PolygonCollection = m_internalBuilder.GeneralizeRemovingOutsideGeometries(PolygonCollection);
        }

        public void GeneralizeWithRespliting()
        {
            PolygonCollection = m_internalBuilder.GeneralizeWithRespliting(PolygonCollection, Options);
        }

    }
}
