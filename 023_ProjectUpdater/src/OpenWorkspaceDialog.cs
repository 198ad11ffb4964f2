/*
 * Shows a modal catalog browser that allows one selection and lists only personal geodatabases,
 * then exposes the workspace of the chosen database. OpenWorkspace builds the dialog through
 * PrepareWorkspaceDialog and runs it. It then walks the returned selection, releasing each COM
 * object once it has been read.
 */
using System.Runtime.InteropServices;

namespace ProjectUpdater
{
	public class OpenWorkspaceDialog
	{
		public ESRI.ArcGIS.Geodatabase.IWorkspace Workspace { get; private set; }

		public bool OpenWorkspace(string title, int parentWindow)
		{
			// Reset first so that a cancelled dialog, or a selection that holds no database,
			// leaves Workspace null rather than keeping a previous result.
			Workspace = null;

			var gxDialog = PrepareWorkspaceDialog(title);
			ESRI.ArcGIS.Catalog.IEnumGxObject names;
			if (gxDialog.DoModalOpen(parentWindow, out names))
			{
				if (names != null)
				{
					ESRI.ArcGIS.Catalog.IGxObject gxObject;
					while ((gxObject = names.Next()) != null)
					{
						var gxDatabase = gxObject as ESRI.ArcGIS.Catalog.IGxDatabase;
						if (gxDatabase != null)
						{
							Workspace = gxDatabase.Workspace;
							Marshal.ReleaseComObject(gxDatabase);
						}
						else
						{
							Marshal.ReleaseComObject(gxObject);
						}
					}
					Marshal.ReleaseComObject(names);
				}

				// True only means the user confirmed the dialog. Callers must still check
				// Workspace, which stays null when nothing chosen was a database.
				return true;
			}

			return false;
		}

		private ESRI.ArcGIS.CatalogUI.IGxDialog PrepareWorkspaceDialog(string title)
		{
			ESRI.ArcGIS.CatalogUI.IGxDialog dialog = new ESRI.ArcGIS.CatalogUI.GxDialogClass();
			dialog.AllowMultiSelect = false;
			dialog.Title = title;

			var objFilterCol = (ESRI.ArcGIS.Catalog.IGxObjectFilterCollection)dialog;
			ESRI.ArcGIS.Catalog.IGxObjectFilter objFilter = new ESRI.ArcGIS.Catalog.GxFilterPersonalGeodatabasesClass();
			objFilterCol.AddFilter(objFilter, true);

			return dialog;
		}

	}
}
