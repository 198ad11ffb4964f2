using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DataTransfer.Workspaces;
using FOG.Project.DorneTia.Properties;


namespace FOG.Project.DorneTia
{
    /// <summary>Holds methods to read ESRI workspaces taken from HE tables and export them to FOG 4 HydroSysTM-EXTRAN project</summary>
    internal class HeWorkspaceFactory : ImportedWorkspaceFactory
    {
        /// <summary>Initializes a new instance of the <see cref="T:HeWorkspaceFactory"/> class.</summary>
        /// <param name="project">The project.</param>
        public HeWorkspaceFactory(ICalveNia project):base(project)
        {
            // Replaces whatever analyzer the base constructor set, so path and type detection
            // below uses the HE rules.
            this.m_workspaceAnalyzer = new HeWorkspaceAnalyzer();
        }

        /// <summary>Gets the open dialog.</summary>
        /// <returns></returns>
        public override IGxDialog GetOpenDialog()
        {
            var openDialog = CreateMultiselectOpenDialog();

            // The dialog returned by CreateMultiselectOpenDialog is cast to its filter collection;
            // the cast fails if that object does not implement IGxObjectFilterCollection.
            var filters = (IGxObjectFilterCollection)openDialog;

            // Shapefiles, containers and tables can all be picked; none of the three filters is
            // made the default.
            filters.AddFilter(new GxFilterShapefilesClass(), false);
            filters.AddFilter(new GxFilterContainersClass(), false);
            filters.AddFilter(new GxFilterTablesClass(), false);

            return openDialog;
        }

        /// <summary>Instantiates the workspace layer from an excisting ESRI workspace.</summary>
        /// <param name="workspace">The workspace object.</param>
        /// <param name="datasets">The dataset names.</param>
        /// <returns>
        ///   <see cref="T:FOG.Project.DataTransfer.Workspaces.ImportedWorkspaceLayer" /> object.
        /// </returns>
        protected override ImportedWorkspaceLayer InstantiateWorkspaceLayer(ImportWorkspace workspace, IList<IDatasetName> datasets)
        {
            return new HeImportWorkspaceLayer(workspace,datasets);
        }

        /// <summary>Instantiates the workspace layer.</summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="datasetName">The dataset name.</param>
        /// <returns>
        ///   <see cref="T:FOG.Project.DataTransfer.Workspaces.ImportedWorkspaceLayer" /> object with neccessary properties filled.
        /// </returns>
        protected override ImportedWorkspaceLayer InstantiateWorkspaceLayer(ImportWorkspace workspace, string datasetName)
        {
            return new HeImportWorkspaceLayer(workspace,datasetName);
        }

        /// <summary>
        /// Workspace analyzer. It is used to detect workspace from seelcted path.
        /// </summary>
        protected class HeWorkspaceAnalyzer : WorkspaceAnalyzer
        {
            /// <summary>
            /// Detects the path of the workspace.
            /// </summary>
            /// <param name="workspaceType">Type of the import workspace.</param>
            /// <param name="selectedNames">The selected dataset names.</param>
            /// <returns>The selected workspace path.</returns>
            public override string DetectWorkspacePath(ImportWorkspaceType workspaceType, IList<IDatasetName> selectedNames)
            {
                if (workspaceType!=ImportWorkspaceType.Extern)
                {
                    return base.DetectWorkspacePath(workspaceType, selectedNames);
                }
                // Only the first selected name is used, so an empty list throws here; for Extern
                // sources the path points at the dataset itself, not just its workspace folder.
                IDatasetName name = selectedNames[0];
                IWorkspaceName workspaceName = name.WorkspaceName;
                return Path.Combine(workspaceName.PathName,name.Name);
            }


            /// <summary>
            /// Detects type of the workspace.
            /// </summary>
            /// <param name="workspaceFactory">The workspace factory.</param>
            /// <returns>
            /// ImportWorkspaceType enumeration or Undefined if not found.
            /// </returns>
            public override ImportWorkspaceType DetectWorkspaceType(IWorkspaceFactory workspaceFactory)
            {
                ImportWorkspaceType workspaceType = ImportWorkspaceType.Undefined;
                // The first supported factory whose COM class ID matches wins; with no match the
                // result stays Undefined.
                foreach (KeyValuePair<ImportWorkspaceType, IWorkspaceFactory> workspaceFactoryPair in GetSupportedFactories())
                {
                    // Factories are compared by class ID value rather than by reference, because
                    // separate factory instances of the same kind are distinct COM objects.
                    if (!Equals(((IUID)workspaceFactory.GetClassID()).Value, ((IUID)workspaceFactoryPair.Value.GetClassID()).Value))
                    {
                        continue;
                    }
                    workspaceType = workspaceFactoryPair.Key;
                    break;
                }
                return workspaceType;
            }

            /// <summary>
            /// Attempts to separate dataset name from workspace path.
            /// </summary>
            /// <param name="workspacePath">The workspace path may including dataset name of the workspace.</param>
            /// <param name="datasetName">Name of the dataset if found.</param>
            /// <returns>Workspace Type if check was successful.</returns>
            /// <exception cref="FogImportFromWorkspaceException">Path to workspace/dataset is invalid</exception>
            /// <exception cref="T:FOG.Project.DataTransfer.FogImportFromWorkspaceException">If workspace type is unknown then this exception is thrown.</exception>
            public override ImportWorkspaceType TrySeparateDatasetName(ref string workspacePath, out string datasetName)
            {
                // A path that is neither an existing file nor an existing folder is rejected
                // before any factory is asked.
                if (!File.Exists(workspacePath) && !Directory.Exists(workspacePath))
                {
                    throw new FogImportFromWorkspaceException(FOG.Common.Properties.Resources.INVALID_PATH_WARNING);
                }
                Dictionary<ImportWorkspaceType, IWorkspaceFactory> supportedFactories = GetSupportedFactories();
                IGPUtilities gpUtilities = null;
                IDataset dataset = null;
                ImportWorkspaceType workspaceType;
                try
                {
                    datasetName = null;
                    foreach (KeyValuePair<ImportWorkspaceType, IWorkspaceFactory> factory in supportedFactories)
                    {
                        // A path that is itself a workspace returns at once, with the path
                        // unchanged and datasetName null; Extern is left out here and can only be
                        // found through the dataset lookup below.
                        if ((factory.Key != ImportWorkspaceType.Extern) && factory.Value.IsWorkspace(workspacePath))
                        {
                            workspaceType = factory.Key;
                            return workspaceType;
                        }
                    }
                    try
                    {
                        gpUtilities = new GPUtilitiesClass();
                        // Otherwise the path is treated as a dataset inside a workspace, for
                        // example a feature dataset within a geodatabase.
                        dataset = gpUtilities.OpenDatasetFromLocation(workspacePath);
                        if (dataset != null)
                        {
                            workspaceType = DetectWorkspaceType(dataset.Workspace.WorkspaceFactory);
                            if (workspaceType != ImportWorkspaceType.Undefined)
                            {
                                if (dataset.Type == esriDatasetType.esriDTFeatureDataset)
                                {
                                    // Only feature datasets report their name back; other dataset
                                    // kinds return with datasetName still null.
                                    datasetName = Path.GetFileName(workspacePath);
                                }
                                if (workspaceType != ImportWorkspaceType.Extern)
                                {
                                    // For non-Extern types the path is cut back to the workspace
                                    // that holds the dataset; Extern keeps the full dataset path.
                                    workspacePath = dataset.Workspace.PathName;
                                }
                                return workspaceType;
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                    throw new FogImportFromWorkspaceException(Resources.ERROR_NOT_SUPPORTED_WORKSPACE_TYPE);
                }
                finally
                {
                    // Runs on every exit, including the early returns, and releases the factories
                    // this call got from GetSupportedFactories.
                    foreach (KeyValuePair<ImportWorkspaceType, IWorkspaceFactory> factoryPair in supportedFactories)
                    {
                        CommonUtils.ReleaseComObject(factoryPair.Value);
                    }
                }
            }
        }
    }
}
