/*
 * Builds fix suggestions for a batch of topology errors in three phases. It collects the distinct
 * object IDs that the errors list for each editable class, then reads those features and caches
 * each one's area in the calculation spatial reference. Finally it hands the ID cache, the area
 * cache and the spatial reference to each correction strategy in list order. Progress is split
 * into one share for each caching phase plus one share per strategy. The ID cache is rebuilt on
 * every call, while the area cache is created once per instance.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    /// <summary>
    /// Fills the shared caches once and lets every strategy read them, so the features are read and
    /// measured only once per batch.
    /// </summary>
    internal class TopologyErrorBatchGuidanceConstructor : TopologyErrorsGuidanceConstructor, ITopologyErrorFixingGuidanceConstructor
    {
        #region Constructors

        public TopologyErrorBatchGuidanceConstructor()
        {
            // The area cache is made here, once, and is kept across calls to
            // AddErrorFixingSuggestions.
            InvolvedFogAreasCacheForTopology = new AreaCache();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Every strategy receives this reference, so it must be set before
        /// AddErrorFixingSuggestions runs.
        /// </summary>
        public ISpatialReference CalculationSpatialReference { get; set; }

        private IFogTopologyInvolvedItemsCache FogTopologyInvolvedItems { get; set; }

        /// <summary>
        /// Must be non-null before AddErrorFixingSuggestions, because its Count sizes the progress
        /// shares; an empty list still runs both caching phases.
        /// </summary>
        public IList<IFogTopologyErrorCorrectionStrategy> ErrorCorrectionStrategies { get; set; }

        private IFogAreaCacheForTopology InvolvedFogAreasCacheForTopology { get; set; }

        #endregion Properties

        #region Public Methods

        public void AddErrorFixingSuggestions(IFogTopologyErrors errors, IFogProgressBar progressBar)
        {
            // For example, three strategies give five shares, and the first two go to the caching
            // phases.
            progressBar.PrepareSimpleTaskSharing(2 + ErrorCorrectionStrategies.Count);

            using (var childProgress = progressBar.CreateShareCoverer())
            {
                // This must come first because CacheInvolvedAreas reads the IDs collected here.
                CacheItemsInvolved(errors, childProgress);
            }
            using (var childProgress = progressBar.CreateShareCoverer())
            {
                CacheInvolvedAreas(childProgress);
            }
            foreach (var errorCorrectionStrategy in ErrorCorrectionStrategies)
            {
                using (var childProgress = progressBar.CreateShareCoverer())
                {
                    AddErrorFixingSuggestions(errorCorrectionStrategy, errors, childProgress);
                }
            }

            // Each strategy already holds its own reference to the cache, so clearing the field
            // only leaves it null until the next call.
            FogTopologyInvolvedItems = null;
        }

        #endregion Public Methods

        #region Private Methods

        #region Area Calculation

        private void CacheItemsInvolved(IFogTopologyErrors errors, IFogProgressBar progressBar)
        {
            FogTopologyInvolvedItems = new InvolvedItemsCache();

            // The progress bar steps once per error, not once per involved ID.
            progressBar.Initialize(null, errors.Count());

            foreach (var error in errors)
            {
                progressBar.Step();

                foreach (var involvedClassGrouping in error.OidsGroupedByTopologyClass)
                {
                    var topologyClass = involvedClassGrouping.Key;
                    // Non-editable classes are skipped, so strategies see no IDs and no areas for
                    // their features.
                    if (topologyClass.IsEditable)
                    {
                        FogTopologyInvolvedItems.AddItems(topologyClass, involvedClassGrouping);
                    }
                }
            }
        }

        private void CacheInvolvedAreas(IFogProgressBar progressBar)
        {
            var bridge = new GeoDatabaseHelperClass();

            progressBar.Initialize(null, FogTopologyInvolvedItems.InvolvedClasses.Count());

            foreach (var involvedClass in FogTopologyInvolvedItems.InvolvedClasses)
            {
                progressBar.Step();

                var featureClass = involvedClass.FeatureClass;
                // This is never null here, because the class comes from InvolvedClasses, which
                // only holds classes that have had IDs added.
                var selectOids = FogTopologyInvolvedItems.GetInvolvedOids(involvedClass).ToArray();
                // Fetches only the involved features by ID through a recycling cursor, where one
                // feature object is reused from row to row.
                var recycling = bridge.GetFeatures(featureClass, ref selectOids, true);
                using (var selectCursor = FOGCursor.MakeSearchCursor(recycling))
                {
                    foreach (var feature in selectCursor.Features)
                    {
                        // Null or empty shapes are skipped, so GetArea returns null for them
                        // rather than zero.
                        if (!GeometryUtils.IsNullOrEmpty(feature.Shape))
                        {
                            // ShapeCopy gives a geometry that is independent of the reused feature
                            // object.
                            var shape = feature.ShapeCopy;
                            var area = GetShapeAreaInCalculationUnits(shape, CalculationSpatialReference);
                            InvolvedFogAreasCacheForTopology.AddArea(involvedClass, feature.OID, area);
                        }
                    }
                }
            }
        }

        #endregion Area Calculation

        private void AddErrorFixingSuggestions(IFogTopologyErrorCorrectionStrategy errorCorrectionStrategy, IFogTopologyErrors errors, IFogProgressBar progressBar)
        {
            // Each strategy's inputs are overwritten just before it runs, so all strategies share
            // the same caches and reference.
            errorCorrectionStrategy.CalculationSpatialReference = CalculationSpatialReference;
            errorCorrectionStrategy.FogTopologyInvolvedItems = FogTopologyInvolvedItems;
            errorCorrectionStrategy.InvolvedFogAreasCacheForTopology = InvolvedFogAreasCacheForTopology;
            errorCorrectionStrategy.AddErrorFixingSuggestions(errors, progressBar);
        }

        #endregion Private Methods
    }
}
