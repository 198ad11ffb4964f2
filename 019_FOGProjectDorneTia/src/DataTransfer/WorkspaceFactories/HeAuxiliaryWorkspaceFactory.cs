using System.Collections.Generic;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DataTransfer.Workspaces;

namespace FOG.Project.DorneTia.DataTransfer.WorkspaceFactories
{
    /// <summary>
    /// Factory used to import the land subcontrol data from ESRI workspace to element collection.
    /// </summary>
    internal sealed class HeAuxiliaryWorkspaceFactory : HeWorkspaceFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeAuxiliaryWorkspaceFactory"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        public HeAuxiliaryWorkspaceFactory(ICalveNia project):base(project)
        {
            // Swaps in the analyzer that limits the supported factories, overriding the one set by
            // the base constructor.
            m_workspaceAnalyzer = new HeAuxiliaryWorkspaceAnalyzer();
        }

        /// <summary>
        /// Gets the open dialog.
        /// </summary>
        /// <returns>
        /// Open dialog for import.
        /// </returns>
        public override IGxDialog GetOpenDialog()
        {
            // The dialog starts out as multiselect but is switched to single selection, so the
            // auxiliary import takes one source only.
            IGxDialog openDialog = CreateMultiselectOpenDialog();
            openDialog.AllowMultiSelect = false;
            var filters = (IGxObjectFilterCollection)openDialog;
            filters.AddFilter(new GxFilterShapefilesClass(), false);
            filters.AddFilter(new GxFilterContainersClass(), false);
            filters.AddFilter(new GxFilterTablesClass(), false);
            return openDialog;
        }

        /// <summary>
        /// Workspace analyzer special for aux import.
        /// </summary>
        private class HeAuxiliaryWorkspaceAnalyzer : HeWorkspaceAnalyzer
        {
            /// <summary>
            /// Gets the supported factories.
            /// </summary>
            /// <returns></returns>
            protected override Dictionary<ImportWorkspaceType, IWorkspaceFactory> GetSupportedFactories()
            {
                // A new dictionary is built on every call; TrySeparateDatasetName releases its
                // factories after use.
                return new WorkspaceFactoryListConstructor().CreateWorkspacesForAllButCad();
            }
        }
    }
}
