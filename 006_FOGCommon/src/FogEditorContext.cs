using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Properties;

namespace FOG.Common
{
    /// <summary>
    /// Wrapper of the host's editor for starting an edit session and ending it with the user's
    /// choice of saving.
    /// </summary>
    public class FogEditorContext
    {
        public FogEditorContext(IEditor editor)
        {
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }
            Editor = editor;
        }

        public IEditor Editor { get; private set; }

        public bool IsInEditState
        {
            get { return Editor.EditState != esriEditState.esriStateNotEditing; }
        }

        public bool IsWorkspaceInEditState(IWorkspace workspace)
        {
            if (workspace == null)
            {
                throw new ArgumentNullException("workspace");
            }
            return IsInEditState && GdbUtils.Equals(workspace, Editor.EditWorkspace);
        }

        /// <summary>
        /// A missing workspace can't be edited; it is reported with its own exception type.
        /// </summary>
        public void StartEditing(IWorkspace workspace)
        {
            if (workspace == null)
            {
                throw new EditingOfMissingWorkspaceException();
            }
            if (IsInEditState)
            {
                throw new InvalidOperationException("Can't start editing session: a workspace is being edited");
            }
            Editor.StartEditing(workspace);
        }

        /// <summary>
        /// Asks whether to save the edits: Yes saves and ends the session, No ends it without
        /// saving, Cancel leaves it going.
        /// </summary>
        public void SaveWithUi(IWin32Window owner)
        {
            if (!IsInEditState)
            {
                return;
            }
            DialogResult answer = CommonUtils.ShowMessage(owner, Resources.DO_YOU_WANT_TO_SAVE_EDITING, Resources.EDITING_CAPTION,
                                                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                Editor.StopEditing(true);
            }
            else if (answer == DialogResult.No)
            {
                Editor.StopEditing(false);
            }
        }
    }
}
