/*
 * A user control for picking a geodatabase workspace through a dialog. It shows the picked
 * workspace's path in a read-only text box, and Text reads and writes that box directly.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem.Dialogs;

namespace FOG.Common.Controls
{
	public partial class EsriGeodatabaseTextBox : UserControl
	{
		public EsriGeodatabaseTextBox()
		{
			InitializeComponent();
			DialogPrompt = string.Empty;
		}

		public override string Text
		{
			get { return PathStorageControl.Text; }
			set { PathStorageControl.Text = value; }
		}

		public IWorkspace Workspace { get; set; }
		public string DialogPrompt { get; set; }

		private Control PathStorageControl
		{
			get { return txtWorkspacePath; }
		}

		private void btnSelectPath_Click(object sender, EventArgs e)
		{
			var dlg = new OpenWorkspaceDialog();
			dlg.Workspace = Workspace;
			// The current Workspace is passed to the dialog first. Workspace and Text change only
			// when OpenWorkspace returns true, and a null result clears the shown path.
			if (dlg.OpenWorkspace(DialogPrompt, WorkspaceType.Geodatabase))
			{
				Workspace = dlg.Workspace;
				Text = ((Workspace != null) ? Workspace.PathName : string.Empty);
			}
		}
	}
}
