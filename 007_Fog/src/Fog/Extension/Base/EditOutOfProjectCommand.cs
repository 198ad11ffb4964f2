/*
 * A COM-visible command that starts or ends an edit session on a workspace chosen by the user,
 * apart from the project's own model workspace. A FogEditorContext is built lazily around the host
 * editor, from OnCreated or from any IsEnabled check. A click while not editing opens a dialog to
 * pick the workspace, optionally docking the editor toolbar, and then starts editing. A click
 * during a session saves with UI, unless the model workspace itself is being edited. IsEnabled
 * keeps the button's checked state in step with an out-of-project session.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using FOG.Common;

using FOG.Extension.Base;
using Fog.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Base
{
	[Guid("0CCEBA8E-BE20-4b88-8B9F-E2F671DBE65F")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Base.EditOutOfProjectCommand")]
	[ComVisible(true)]
	public sealed class EditOutOfProjectCommand : FOGMxCommand
	{
		/// <summary>
		/// Stays null until Extension is available; IsEnabled reports false while it is null.
		/// </summary>
		private FogEditorContext m_editorContext;

		public EditOutOfProjectCommand()
			: base()
		{
			BitmapName = "FOG.Extension.Base.res.EditOutOfprojectCommand.bmp";

			ResetCategory();

			ResetCaptionMessageTooltip();

			m_commandName = "ProjectManagement_EditOutOfProjectCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.EDIT_OUT_OF_PROJECT_COMMAND_CAPTION);
		}
		protected override void OnCreated()
		{
			base.OnCreated();
			InitializeEditor();

		}
		private void InitializeEditor()
		{
			// Guarded so the repeated calls from OnCreated and every IsEnabled check keep a single
			// context.
			if (m_editorContext == null
				&& Extension != null)
			{
				m_editorContext = new FogEditorContext(Context.Editor);
			}
		}
	

		protected override void OnClicked()
		{
			try 
			{
				// The same button starts or stops editing, depending on the context's current edit
				// state.
				if (!m_editorContext.IsInEditState)
				{
					// Start editing
					using(var dlg = new WorkspaceToEditDialog())
					{
						dlg.ModelWorkspace = CurrentProject.Structure.Workspace;
						dlg.FocusMap = Context.FocusMap;

						if (dlg.ShowDialog(Context.ApplicationWnd) == DialogResult.OK &&
							dlg.SelectedWorkspace != null)
						{
							if (dlg.ShowEditorToolbar)
							{
								var commandBarLabel = "esriEditor.EditorToolBar";

								// Cast with as, so when the item is missing or is not a command
								// bar, docking is skipped.
								var commandBar = Context.GetCommandItem(commandBarLabel) as ESRI.ArcGIS.Framework.ICommandBar;

								if (commandBar != null &&
									commandBar.IsVisible() == false)
								{
									commandBar.Dock(ESRI.ArcGIS.Framework.esriDockFlags.esriDockShow, null);
								}
							}

							// Reached only when the dialog returned OK and a workspace was
							// selected.
							m_editorContext.StartEditing(dlg.SelectedWorkspace);
						}
					}
				}
				else
				{
					// Stop edit and save changes
                    if (!m_editorContext.IsWorkspaceInEditState(CurrentProject.Structure.Workspace))
                    {
                        // Saves only when the model workspace is not the one being edited;
                        // otherwise the user is warned to close that session first.
                        m_editorContext.SaveWithUi(Context.ApplicationWnd);
                    }
                    else
                    {
                        Context.ShowMessage(FOG.Common.Properties.Resources.MODEL_WS_EDITING_MUST_BE_CLOSED, FOG.Common.Properties.Resources.SAVE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
				}
			}
			catch (Exception exp)
			{
				Context.ShowErrorMessage(exp.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			if (!base.IsEnabled()) return false;

			InitializeEditor();
			if (m_editorContext != null)
			{
				// Checked means a session is active on a workspace other than the model workspace;
				// editing the model workspace itself leaves it unchecked.
				var checkedState =
					m_editorContext.IsInEditState
					&& !m_editorContext.IsWorkspaceInEditState(this.CurrentProject.Structure.Workspace);

				// Assigned only on change, so the per-poll enable check does not rewrite an
				// unchanged state.
				if (this.CheckedState != checkedState)
				{
					// Update the state...
					CheckedState = checkedState;
				}

				return true;
			}

			return false;
		}

		
	}
}
