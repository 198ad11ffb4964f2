/*
 * Runs the geoprocessing Intersect tool and returns the result as a feature class. The inputs are
 * the container and inner classes, or the container alone for a self-intersection. Each call
 * creates a fresh Geoprocessor in the shared field, which ConvertToInternalFeatureLayer then uses
 * to wrap each input class as a named feature layer. The query filter, if given, becomes a
 * selection on that layer so the tool processes only the selected features. The joining policy and
 * geometry type are turned into the tool's keyword strings, and the tool's result is checked for
 * errors. Afterward the internal layers are removed and the output is opened from the scratch
 * workspace.
 */
using System;
using System.IO;
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geoprocessor;
using FOG.Interfaces;
using Exception = System.Exception;

namespace FOG.Common.Utilities
{
    public class QuickIntersectionClassConstructor : BaseQuickIntersectionClassConstructor, IQuickIntersectionClassConstructor
    {
        /// <summary>
        /// Replaced at the start of each build; ConvertToInternalFeatureLayer reads it, so it must
        /// be assigned before that call.
        /// </summary>
        private Geoprocessor m_geoprocessor;

        #region Constructor
        public QuickIntersectionClassConstructor()
            : base()
        {
        }
        #endregion

        #region Overridden Methods

        public override IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter)
        {
            IFeatureWorkspace scratchWorkspace;

            // The provider is disposed as soon as the workspace is created; later code reads only
            // the workspace's PathName.
            using (ScratchWorkspaceProvider scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
            }
            m_geoprocessor = new Geoprocessor();
            m_geoprocessor.AddOutputsToMap = false;
            // Overwriting lets a repeated build for the same inner class replace the earlier
            // output of the same name.
            m_geoprocessor.OverwriteOutput = true;

            const string containerLayerName = "container_layer";

            this.ConvertToInternalFeatureLayer(this.ContainerClass, containerLayerName, containerQueryFilter);

            const string innerLayerName = "inner_Layer";

            this.ConvertToInternalFeatureLayer(this.InnerClass, innerLayerName, innerQueryFilter);

            string workspacePath = ((IWorkspace)scratchWorkspace).PathName;

            // The output name is the fixed prefix plus the inner dataset's name, e.g. inner class
            // "Wells" gives "intersectionWells" under the workspace path.
            string outputClass = Path.Combine(workspacePath, RESULT_FEATURE_CLASS_NAME + ((IDataset)this.InnerClass).Name);

            var intersect = new Intersect();

            intersect.join_attributes = this.GetJoinAttributesValue();
            // The tool receives the internal layer names, not the classes, so any selections set
            // on those layers apply; the container comes first.
            intersect.in_features = string.Format("{0} ; {1}", containerLayerName, innerLayerName);
            intersect.out_feature_class = outputClass;
            intersect.output_type = this.GetOutputGeometryType();

            // TrackCancel may be null, in which case the run cannot be cancelled from outside.
            var toolExecutionResult = (IGeoProcessorResult)m_geoprocessor.Execute(intersect, this.TrackCancel);

            this.ValidateToolExecution(toolExecutionResult);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();

            gpUtilities.RemoveInternalLayer(containerLayerName);

            gpUtilities.RemoveInternalLayer(innerLayerName);

            // The result is opened by its full path, which the geoprocessor resolves to the
            // feature class.
            return (IFeatureClass)gpUtilities.OpenFromString(outputClass);
        }

        /// <summary>
        /// Converts the joining policy into the Intersect keyword; any value other than the two
        /// handled ones throws.
        /// </summary>
        private string GetJoinAttributesValue()
        {
            switch (this.AttributeJoiningPolicy)
            {
                case QuickIntersectionAttributes.AllAttributes:
                    return "ALL";
                case QuickIntersectionAttributes.OnlyFid:
                    return "ONLY_FID";
                default:
                    throw new Exception("Invalid attribute joining policy");
            }
        }

        /// <summary>
        /// Converts the geometry choice into the Intersect output_type keyword; an unhandled value
        /// throws.
        /// </summary>
        private string GetOutputGeometryType()
        {
            switch (this.OutputGeometryType)
            {
                case QuickIntersectionOutputGeometry.InputFeatures:
                    return "INPUT";
                case QuickIntersectionOutputGeometry.Lines:
                    return "LINE";
                case QuickIntersectionOutputGeometry.Points:
                    return "POINT";
                default:
                    throw new Exception("Invalid output geometry type");
            }
        }

        /// <summary>
        /// Follows the same steps as the two-class build but with only the container layer; the
        /// output name uses the container's dataset name.
        /// </summary>
        public override IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter)
        {
            IFeatureWorkspace scratchWorkspace;

            using (ScratchWorkspaceProvider scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
            }
            m_geoprocessor = new Geoprocessor();

            m_geoprocessor.AddOutputsToMap = false;
            m_geoprocessor.OverwriteOutput = true;

            const string containerLayerName = "container_layer";

            this.ConvertToInternalFeatureLayer(this.ContainerClass, containerLayerName, containerQueryFilter);
            
            string workspacePath = ((IWorkspace)scratchWorkspace).PathName;

            string outputClass = Path.Combine(workspacePath, RESULT_FEATURE_CLASS_NAME + ((IDataset)this.ContainerClass).Name);

            var intersect = new Intersect();
            
            intersect.join_attributes = this.GetJoinAttributesValue();
            // With a single input, the tool intersects the container's features with one another.
            intersect.in_features = containerLayerName;
            intersect.out_feature_class = outputClass;
            intersect.output_type = this.GetOutputGeometryType();

            var toolExecutionResult = (IGeoProcessorResult)m_geoprocessor.Execute(intersect, this.TrackCancel);

            this.ValidateToolExecution(toolExecutionResult);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();

            gpUtilities.RemoveInternalLayer(containerLayerName);
            
            return (IFeatureClass)gpUtilities.OpenFromString(outputClass);
        }

        #endregion

        /// <summary>
        /// A null result counts as success.
        /// </summary>
        private void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
        {
            if (geoprocessorResult == null)
            {
                return;
            }
            
            // Warnings pass; only severities above warning are examined.
            if (geoprocessorResult.MaxSeverity > (int)esriGPMessageSeverity.esriGPMessageSeverityWarning)
            {
                // Only error-level messages are fetched; a failing result with no error text does
                // not throw.
                string geoprocessorMessages = geoprocessorResult.GetMessages(2);

                if (!string.IsNullOrEmpty(geoprocessorMessages))
                {
                    throw new FogGeoprocessingException(geoprocessorMessages);
                }
            }
        }

        /// <summary>
        /// Creates a geoprocessing layer named newName over the class, then opens it by that name
        /// so the filter can be applied to it.
        /// </summary>
        private void ConvertToInternalFeatureLayer(IFeatureClass featureClass, string newName, IQueryFilter queryFilter)
        {
            MakeFeatureLayer makeFeatureLayer = new MakeFeatureLayer()
            {
                in_features = featureClass,
                out_layer = newName,
            };

            // Layer creation is run without a cancel tracker, so it cannot be cancelled.
            var toolExecutionResult = (IGeoProcessorResult)m_geoprocessor.Execute(makeFeatureLayer, null);
            this.ValidateToolExecution(toolExecutionResult);

            IGPUtilities2 gpUtilities = new GPUtilitiesClass();

            var featureLayer = (IFeatureLayer)gpUtilities.OpenFromString(newName);

            // A null filter leaves the layer unselected, so every feature is used; otherwise a new
            // selection replaces any earlier one, and false selects all matching features, not
            // just one.
            if (queryFilter != null)
            {
                ((IFeatureSelection)featureLayer).SelectFeatures(queryFilter, esriSelectionResultEnum.esriSelectionResultNew, false);
            }
        }
    }
}
