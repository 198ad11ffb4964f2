/*
 * Runs topology validation. It takes the active rules, optionally enforces demo limits, gathers
 * their distinct feature classes and checks those classes' geometry. It then runs each rule's
 * validator within the current extent, collects the errors in a FogTopologyErrors set and finally
 * attaches fixing suggestions to them. Progress is split into shares, and each phase reports
 * through its own share coverer. The constructor passes the topology's calculation spatial
 * reference and correction strategies to the fixing guide, and the geometry validator and
 * intersection constructor can be replaced before Validate is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Common.Utilities.Quick.Intersections;
using FOG.Interfaces;
using FOG.Common.ProgressBars;
using FOG.Project.Topology.Fixing;
using FOG.Project.Network;

namespace FOG.Project.Topology.Validators {

    public class FogTopologyValidator {
        /// <summary>
        /// Limit on the running total of features across all active rules' classes; a class used by
        /// two rules is counted twice.
        /// </summary>
        public const int DEMO_MAX_FEATURE_COUNT = 25;

        /// <summary>
        /// Reads topology.Structure right away, so the topology must be non-null and have a
        /// structure.
        /// </summary>
        public FogTopologyValidator(FogTopology topology) {
            Topology = topology;
            ErrorFixingGuide = new TopologyErrorBatchGuidanceConstructor() {
                    CalculationSpatialReference = topology.Structure.CalculationSpatialReference,
                    ErrorCorrectionStrategies = topology.ErrorCorrectionStrategies
            };
            GeometryValidator = new FogElementGeometryValidator();
            IntersectionClassConstructor = new QuickIntersectionClassConstructor();
        }

        #region Public Properties

        /// <summary>
        /// Checked once, at the start of Validate.
        /// </summary>
        public bool IsDemoMode { get; set; }

        /// <summary>
        /// When set and non-empty, it narrows the step estimate to intersecting features; it is
        /// also handed, null or not, to every rule validator.
        /// </summary>
        public IEnvelope CurrentExtent { get; set; }

        protected FogTopology Topology { get; private set; }

        /// <summary>
        /// Gets or sets the progress dialog that should be used to show
        /// validation progress to the user.
        /// </summary>
        public IFogProgressBar ProgressDialog { get; set; }

        public IFogElementGeometryValidator GeometryValidator { get; set; }

        public IQuickIntersectionClassConstructor IntersectionClassConstructor { get; set; }

        private ITopologyErrorFixingGuidanceConstructor ErrorFixingGuide { get; set; }

        #endregion

        #region Validation methods

        /// <summary>
        /// A missing progress dialog is replaced by a DummyProgressBar that stays in the property
        /// for later calls.
        /// </summary>
        public IFogTopologyErrors Validate() {
            if (ProgressDialog == null) {
                ProgressDialog = new DummyProgressBar();
            }

            // First validate the geometry of all affected rules' featureclasses
            IEnumerable<IFogTopologyRule> rules =
                    Topology.AllRules.Where(rule => rule.Active).ToList();

            // Runs before any progress or geometry work, so exceeding the limit throws
            // FogValidationException with no partial result.
            if (IsDemoMode) {
                CheckDemoModeLimitations(rules);
            }

            // Keyed by dataset name, so two classes with the same name from different sources
            // collapse to the one seen first.
            var checkedFeatureClasses = new Dictionary<string, IFeatureClass>();
            foreach (IFogTopologyRule rule in rules) {
                foreach (IFogTopologyFeatureClass topologyClass in rule.TopologyFeatureClasses) {
                    IFeatureClass featureClass = topologyClass.FeatureClass;
                    string fcName = ((IDataset)featureClass).Name;

                    if (!checkedFeatureClasses.ContainsKey(fcName)) {
                        checkedFeatureClasses.Add(fcName, featureClass);
                    }
                }
            }

            // Copies the distinct classes into an array for the geometry validator and the step
            // estimate.
            IFeatureClass[] allInvolvedFeatureClasses = new IFeatureClass[checkedFeatureClasses.Count];
            for (int i = 0; i < checkedFeatureClasses.Count; i++) {
                allInvolvedFeatureClasses[i] = checkedFeatureClasses.ElementAt(i).Value;
            }

            // The total step count is the estimated number of features to check.
            ProgressDialog.Initialize(Resources.CHECKING_GEOMETRY,
                                      EstimateRequiredStepsCount(allInvolvedFeatureClasses));
            // Enabled-classes checking + topology errors calculation
            ProgressDialog.PrepareSimpleTaskSharing(allInvolvedFeatureClasses.Length + 2);

            // Disposing the coverer closes this share before the rule phase divides the progress
            // again.
            using (IFogProgressBar errorCheckingProgress = ProgressDialog.CreateShareCoverer()) {
                errorCheckingProgress.Message = Resources.CHECKING_GEOMETRY;
                GeometryValidator.Validate(allInvolvedFeatureClasses, errorCheckingProgress);
            }

            // Every active rule builds its own validator but shares this validator's geometry
            // validator and intersection constructor.
            IList<IFogTopologyRuleValidator> ruleValidators =
                    rules.Cast<IFogTopologyRule>()
                         .Select(rule => rule.CreateValidator(GeometryValidator, IntersectionClassConstructor))
                         .ToList();

            foreach (IFogTopologyRuleValidator ruleValidator in ruleValidators) {
                ruleValidator.CurrentExtent = CurrentExtent;
            }

            // One share per rule plus one for the suggestion step; for example, three rules give
            // four shares.
            ProgressDialog.PrepareSimpleTaskSharing(ruleValidators.Count + 1);
            var result = new FogTopologyErrors();
            foreach (IFogTopologyRuleValidator ruleValidator in ruleValidators) {
                using (IFogProgressBar ruleProgress = ProgressDialog.CreateShareCoverer()) {
                    // Each rule validator reports into its own share, and its errors are merged
                    // after it finishes, with duplicates collapsing in the set.
                    ruleValidator.ProgressDialog = ruleProgress;
                    ruleValidator.Validate();
                    result.Add(ruleValidator.Errors);
                }
            }

            // Strategy batch calculation
            using (IFogProgressBar batchProgress = ProgressDialog.CreateShareCoverer()) {
                // Runs once, after all rules, so suggestions are computed over the complete error
                // set.
                ErrorFixingGuide.AddErrorFixingSuggestions(result, batchProgress);
            }
            return result;
        }

        /// <summary>
        /// Sums the feature counts of the non-null classes. With a non-empty extent, a copy of it
        /// is projected into each class's spatial reference and only intersecting features are
        /// counted, leaving CurrentExtent itself unchanged. For example, classes with 100 and 40
        /// features inside the extent give 140.
        /// </summary>
        public int EstimateRequiredStepsCount(IFeatureClass[] featureClasses) {
            int stepsCount = 0;
            foreach (IFeatureClass featureClass in featureClasses) {
                if (featureClass != null) {
                    // Stays null when no extent is set and is passed to GetFeatureCount as null.
                    ISpatialFilter spatialFilter = null;
                    if (!GeometryUtils.IsNullOrEmpty(CurrentExtent)) {
                        ISpatialReference fcSR = GdbUtils.GetSpatialReference(featureClass);
                        IGeometry currentExtent = GeometryUtils.CreateCopy(CurrentExtent);
                        GeometryUtils.Project(currentExtent, fcSR);
                        string subFields = featureClass.ShapeFieldName;
                        if (featureClass.HasOID) {
                            subFields += "," + featureClass.OIDFieldName;
                        }

                        spatialFilter = GdbUtils.CreateSpatialFilter(
                                subFields, string.Empty, currentExtent,
                                featureClass.ShapeFieldName,
                                esriSpatialRelEnum.esriSpatialRelIntersects);
                    }
                    stepsCount += GdbUtils.GetFeatureCount(featureClass, spatialFilter);
                }
            }
            return stepsCount;
        }

        /// <summary>
        /// Adds each class's full feature count, ignoring the extent, and throws once the running
        /// total passes the limit; for example, 20 then 10 throws at 30. Each class still under the
        /// limit must also belong to the project. An element with its database name must exist, and
        /// if that element is a feature class it must be the same class under GdbUtils.Equals. An
        /// element that is not a feature class passes.
        /// </summary>
        private void CheckDemoModeLimitations(IEnumerable<IFogTopologyRule> rules) {
            int totalFeatureCount = 0;
            foreach (IFogTopologyRule rule in rules) {
                foreach (IFogTopologyFeatureClass featureClass in rule.TopologyFeatureClasses) {
                    if (featureClass != null && featureClass.FeatureClass != null) {
                        totalFeatureCount += GdbUtils.GetFeatureCount(featureClass.FeatureClass);
                        if (totalFeatureCount > DEMO_MAX_FEATURE_COUNT) {
                            throw (
                                    new FogValidationException(
                                            String.Format(
                                                    Resources.DEMO_VERSION_TOPOLOGY_FEATURE_COUNT_LIMIT,
                                                    DEMO_MAX_FEATURE_COUNT)));
                        } else {
                            // Check if the FeatureClass is part of this project
                            string fcName = ((IDataset)featureClass.FeatureClass).Name;
                            IFogElement fcElement = Topology.Structure.GetElementByDatabaseName(fcName);
                            if (fcElement == null || (((IFogDataLayerSet)fcElement).IsFeatureClass &&
                                                      !GdbUtils.Equals(featureClass.FeatureClass,
                                                                       ((IFogDataLayerSet)fcElement).ESRIFeatureClass))) {
                                throw
                                        (new FogValidationException(
                                                 Resources.DEMO_VERSION_TOPOLOGY_EXTERNAL_LAYERS));
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }

}
