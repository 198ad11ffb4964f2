using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DataTransfer.Workspaces;
using System.Collections.Generic;

namespace FOG.Project.DorneTia.DataTransfer.Workspaces
{
    /// <summary>
    /// Constructs files dialog and finds workspaces etc
    /// </summary>
    internal sealed class HeAreaWorkspaceFactory : HeWorkspaceFactory
    {
        /// <summary>Initializes a new instance of the HeAreaWorkspaceFactory class</summary>
        /// <param name="project">project instance</param>
        public HeAreaWorkspaceFactory(ICalveNia project)
            : base(project)
        {
            this.m_workspaceAnalyzer = new HeAreaWorkspaceAnalyzer();
        }

        /// <summary>
        /// Gets initialized openfiledialog
        /// </summary>
        /// <returns>open file dialog</returns>
        /// <remarks>Allows only single select</remarks>
        public override IGxDialog GetOpenDialog()
        {
            // The shared multiselect dialog is reused but limited to a single selection.
            IGxDialog openDialog = ImportedWorkspaceFactory.CreateMultiselectOpenDialog();

            openDialog.AllowMultiSelect = false;

            // Add object filters
            IGxObjectFilterCollection gxObjectFilterCollection = (IGxObjectFilterCollection)openDialog;
            // Shapefiles, containers and CAD drawing datasets are the source types offered in the
            // dialog.
            gxObjectFilterCollection.AddFilter(new GxFilterShapefilesClass(), false);
            gxObjectFilterCollection.AddFilter(new GxFilterContainersClass(), false);
            gxObjectFilterCollection.AddFilter(new GxFilterCadDrawingDatasetsClass(), false);

            return openDialog;
        }

        /// <summary>
        /// Analyzes the import workspace
        /// </summary>
        private class HeAreaWorkspaceAnalyzer : HeWorkspaceFactory.HeWorkspaceAnalyzer
        {
            protected override Dictionary<ImportWorkspaceType, ESRI.ArcGIS.Geodatabase.IWorkspaceFactory> GetSupportedFactories()
            {
                // The analyzer accepts every workspace type that the constructor reports as
                // supported, not only the types offered in the dialog.
                return new WorkspaceFactoryListConstructor().CreateWorkspacesForAllSupportedTypes();
            }
        }
    }
}
