using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.ArcGisSystem.Dialogs
{
    /// <summary>
    /// Only a private dialog builder is present here. Nothing in this class sets Workspace.
    /// </summary>
    public partial class OpenWorkspaceDialog
    {
        /// <summary>
        /// Workspace selected via this dialog
        /// </summary>
        public IWorkspace Workspace { get; set; }

        /// <summary>
        /// Prepares instance of IGxDialog for workspace opening
        /// </summary>
        /// <param name="title">dialog title</param>
        /// <returns>IGxDialog instance</returns>
        private IGxDialog PrepareWorkspaceDialog(string title)
        {
            IGxDialog gxDialog = new GxDialogClass();

            // The only filter added limits the dialog to personal geodatabases, and it is made the
            // default filter.
            gxDialog.AllowMultiSelect = false;
            gxDialog.Title = title;

            IGxObjectFilterCollection gxObjectFilterCollection = (IGxObjectFilterCollection) gxDialog;

            IGxObjectFilter gxObjectFilterFolders = new GxFilterPersonalGeodatabasesClass();
            gxObjectFilterCollection.AddFilter(gxObjectFilterFolders, true);

            return gxDialog;
        }
    }
}
