/*
 * Runs the ArcGIS Union tool on two feature classes, each optionally limited by its own query
 * filter, and returns the combined output as a feature class in a new scratch workspace.
 * CreateUnion sets up a fresh geoprocessor and wraps each class in an internal layer
 * ("source_layer1", "source_layer2") through ConvertToInternalFeatureLayer. It passes both layers
 * to Union as one input list and checks every tool result with ValidateToolExecution. It then
 * removes both layers and opens the output by path. The inherited m_geoprocessor field must be
 * assigned before the layers are built.
 */
namespace FOG.Common.Utilities
{
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.DataManagementTools;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geoprocessing;
    using FogDataAccess;
    using FogDataAccess.DataContexts;
    using FogDataAccess.DataContexts.Linq2Sql;
    using FOG.Common.InjectionProtection;
    using FOG.Common.UnionClassContructor;
    using FOG.Common.Utilities;
    using System.Linq;
    using FogSupportFunctions;

    public class QuickUnionClassConstructor : QuickUnionClassConstructorBase
    {
        #region Public Properties

        /// <summary>
        /// First union input, filtered by classFilter1.
        /// </summary>
        public IFeatureClass FeatureClass1 { get; set; }

        /// <summary>
        /// Second union input; its dataset name alone names the output class.
        /// </summary>
        public IFeatureClass FeatureClass2 { get; set; }

        #endregion

        #region Public Methods

        public IFeatureClass CreateUnion(IQueryFilter classFilter1, IQueryFilter classFilter2)
        {
            // Create the output scratch workspace.
            IFeatureWorkspace scratchWorkspace;

            // The provider is disposed right after creating the workspace, which stays in use for
            // the output path.
            using (ScratchWorkspaceProvider provider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = provider.CreateWorkspace();
            }

            // Created per call and stored in m_geoprocessor, which both layer conversions below
            // depend on.
            m_geoprocessor = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
            m_geoprocessor.AddOutputsToMap = false;

            // Each class gets its own filter; passing null for one keeps all of that class's
            // features.
            ConvertToInternalFeatureLayer(FeatureClass1, "source_layer1", classFilter1);
            ConvertToInternalFeatureLayer(FeatureClass2, "source_layer2", classFilter2);

            string workspacePath = ((IWorkspace)scratchWorkspace).PathName;
            // Only FeatureClass2's name is used, e.g. "Roads" yields <workspace>\<prefix>Roads, so
            // unions sharing a second class name map to the same path.
            string targetPath = System.IO.Path.Combine(workspacePath, RESULT_FEATURE_CLASS_NAME + ((IDataset)FeatureClass2).Name);
            var union = new ESRI.ArcGIS.AnalysisTools.Union();

            union.join_attributes = this.GetJoinAttributesValue();
            // The semicolon-separated list hands both layers to Union as a single multi-value
            // input.
            union.in_features = string.Format("{0} ; {1}", "source_layer1", "source_layer2");
            union.out_feature_class = targetPath;

            var result = (IGeoProcessorResult)m_geoprocessor.Execute(union, TrackCancel);
            ValidateToolExecution(result);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();
            // Both removals run only after a successful union, since validation throws first on
            // failure.
            gpUtilities.RemoveInternalLayer("source_layer1");
            gpUtilities.RemoveInternalLayer("source_layer2");
            return (IFeatureClass)gpUtilities.OpenFromString(targetPath);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Throws FogGeoprocessingException only when MaxSeverity exceeds 1 (errors) and the error
        /// messages are non-empty; null results and warning-only results are ignored.
        /// </summary>
        private void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
        {
            if (geoprocessorResult == null)
            {
                return;
            }

            if (geoprocessorResult.MaxSeverity > 1)
            {
                string message = geoprocessorResult.GetMessages(2);

                if (!string.IsNullOrEmpty(message))
                {
                    throw new FogGeoprocessingException(message);
                }
            }
        }

        /// <summary>
        /// Builds a named in-memory layer from featureClass and, for a non-null filter, makes the
        /// matching features its new selection, so later tools work only on those features.
        /// </summary>
        private IFeatureLayer ConvertToInternalFeatureLayer(IFeatureClass featureClass, string newName, IQueryFilter queryFilter)
        {
            MakeFeatureLayer makelayer = new MakeFeatureLayer();
            makelayer.in_features = featureClass;
            makelayer.out_layer = newName;

            IGeoProcessorResult geoprocessorResult =
                (IGeoProcessorResult)this.m_geoprocessor.Execute(makelayer, null);

            this.ValidateToolExecution(geoprocessorResult);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();
            var featureLayer = (IFeatureLayer)gpUtilities.OpenFromString(newName);

            if (queryFilter != null)
            {
                ((IFeatureSelection)featureLayer).SelectFeatures(queryFilter, esriSelectionResultEnum.esriSelectionResultNew, false);
            }

            return featureLayer;
        }

        #endregion
    }
}
