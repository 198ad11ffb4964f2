using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;

namespace FOG.Common.ArcGisSystem.Dialogs
{
    public partial class OpenWorkspaceDialog
    {
        /// <summary>
        /// Shows the dialog; true when the user confirmed. Workspace then holds the chosen
        /// geodatabase, or null when none was chosen.
        /// </summary>
        /// <param name="title">dialog title</param>
        /// <param name="workspaceType">the kind of workspace asked for</param>
        public bool OpenWorkspace(string title, WorkspaceType workspaceType)
        {
            IGxDialog gxDialog = PrepareWorkspaceDialog(title);
            IEnumGxObject selection;
            if (!gxDialog.DoModalOpen(0, out selection))
            {
                return false;
            }

            Workspace = null;
            IGxObject gxObject = selection != null ? selection.Next() : null;
            var gxDatabase = gxObject as IGxDatabase;
            if (gxDatabase != null)
            {
                Workspace = gxDatabase.Workspace;
            }
            return true;
        }
    }
}
