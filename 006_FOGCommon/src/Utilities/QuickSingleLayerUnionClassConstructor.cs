/*
 * Runs the ArcGIS Union tool on one feature class, optionally limited by a query filter, and
 * returns the result as a feature class in a new scratch workspace. CreateUnion creates a fresh
 * geoprocessor and wraps the class in an internal layer named "target_layer" through
 * ConvertToInternalFeatureLayer. It then runs Union on that layer, checks each tool result with
 * ValidateToolExecution, drops the layer and opens the output by its path. The geoprocessor is
 * kept in the inherited m_geoprocessor field, so it must be set before any layer is made.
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

    public class QuickSingleLayerUnionClassConstructor : QuickUnionClassConstructorBase
    {
        #region Public Properties
        /// <summary>
        /// Input class for CreateUnion; its dataset name also forms the output class name, so it
        /// must be set before the call.
        /// </summary>
        public IFeatureClass FeatureClass { get; set; }
        #endregion

        #region Public Methods

        public IFeatureClass CreateUnion(IQueryFilter queryFilter)
        {
            // Create the output scratch workspace.
            IFeatureWorkspace scratchWorkspace;

            // Only the workspace is kept; the provider is disposed as soon as it has produced one.
            using (ScratchWorkspaceProvider provider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = provider.CreateWorkspace();
            }

            // A new geoprocessor is made for each call; ConvertToInternalFeatureLayer reads it
            // from m_geoprocessor, so this step must come first.
            m_geoprocessor = new ESRI.ArcGIS.Geoprocessor.Geoprocessor();
            m_geoprocessor.AddOutputsToMap = false;

            ConvertToInternalFeatureLayer(FeatureClass, "target_layer", queryFilter);

            string workspacePath = ((IWorkspace)scratchWorkspace).PathName;
            // Joins the workspace path, the RESULT_FEATURE_CLASS_NAME prefix and the input's
            // dataset name, e.g. an input named "Parcels" gives <workspace>\<prefix>Parcels.
            string targetPath = System.IO.Path.Combine(workspacePath, RESULT_FEATURE_CLASS_NAME + ((IDataset)FeatureClass).Name);
            var union = new ESRI.ArcGIS.AnalysisTools.Union();

            union.join_attributes = this.GetJoinAttributesValue();
            union.in_features = string.Format("{0}", "target_layer");
            union.out_feature_class = targetPath;

            var result = (IGeoProcessorResult)m_geoprocessor.Execute(union, TrackCancel);
            ValidateToolExecution(result);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();
            // Reached only when the union passed validation, because a failed check throws before
            // this line.
            gpUtilities.RemoveInternalLayer("target_layer");
            return (IFeatureClass)gpUtilities.OpenFromString(targetPath);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Throws FogGeoprocessingException when the tool reported errors (MaxSeverity above 1, the
        /// error level) and the error text is non-empty; a null result or a result with only
        /// warnings passes silently.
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
        /// Makes a named in-memory layer over featureClass and, when a filter is given, replaces
        /// any selection with the matching features. Tools that take the layer then use only those
        /// selected features; a null filter leaves all features in play.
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
