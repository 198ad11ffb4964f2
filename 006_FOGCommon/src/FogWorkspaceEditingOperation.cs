using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using System;

namespace FOG.Common
{
    /// <summary>
    /// Opens an edit session and, optionally, an edit operation either through the ArcMap editor or
    /// directly on the workspace, and closes only what this instance opened itself.
    /// </summary>
    public sealed class FogWorkspaceEditingOperation
    {
        private const string SAVE_EDITS_COMMAND_PROG_ID = "esriEditor.SaveEditsCommand";

        private readonly IWorkspaceEdit m_workspaceEdit;
        private readonly bool m_canUseEditor = true;
        private readonly IEditor m_editor;
        private bool m_ownsEditOperation = true;
        private bool m_ownsEditSession;
        private bool m_operationStarted;
        public FogWorkspaceEditingOperation(IWorkspace workspace)
            : this(workspace, true)
        {
        }

        private FogWorkspaceEditingOperation(IWorkspace workspace, bool canUseEditor)
        {
            m_editor = canUseEditor ? ApplicationContext.Current.Editor : null;
            m_workspaceEdit = workspace as IWorkspaceEdit;
            m_canUseEditor = canUseEditor;
        }

        public Boolean StartedInEditor { get; private set; }

        public static FogWorkspaceEditingOperation Create(IWorkspace workspace)
        {
            return new FogWorkspaceEditingOperation(workspace);
        }

        public static FogWorkspaceEditingOperation CreateWithoutEditor(IWorkspace workspace)
        {
            return new FogWorkspaceEditingOperation(workspace, false);
        }

        #region  Editing with no edit operation involved. 

        /// <summary>
        /// Starts editing operation in appropriate way but without opening Edit Operation.
        /// </summary>
        public void StartEditingWithoutEditOperation()
        {
            m_operationStarted = true;
            if (MustStartOutsideEditor)
            {
                StartedInEditor = false;
                // Joins a session that is already open instead of opening a second one; only a
                // session opened here is stopped later.
                m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
                if (m_ownsEditSession)
                {
                    m_workspaceEdit.StartEditing(true);
                }
            }
            else
            {
                StartedInEditor = true;
                m_ownsEditSession = !(IsEditorInEditState);
                if (m_ownsEditSession)
                {
                    m_editor.StartEditing(m_workspaceEdit as IWorkspace);
                }
            }
        }

        public void StopEditingWithoutEditOperation()
        {
            if (!m_operationStarted)
            {
                // Stop and abort require a previous start on the same instance.
                throw new Exception("Can't stop not started operation");
            }
            if (!StartedInEditor)
            {
                if (m_ownsEditSession)
                {
                    m_workspaceEdit.StopEditing(true);
                }
            }
            else
            {
                if (m_ownsEditSession)
                {
                    this.StopEditingViaEditor(true);
                }
            }
        }


        #endregion

        #region Editing with the regular edit operations

        public void StartEditing()
        {
            this.StartEditing(true);
        }

        public void StartEditing(bool allowUndoRedo)
        {
            m_operationStarted = true;
            // Ownership is recorded before any start call, so later calls see whether this
            // instance opened the session or operation.
            m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
            m_ownsEditOperation = !((IWorkspaceEdit2)m_workspaceEdit).IsInEditOperation;
            if (MustStartOutsideEditor)
            {
                StartedInEditor = false;
                m_ownsEditSession = !m_workspaceEdit.IsBeingEdited();
                if ( m_ownsEditSession ) {
                    m_workspaceEdit.StartEditing( allowUndoRedo );
                }
                if (m_ownsEditOperation)
                {
                    m_workspaceEdit.StartEditOperation();
                }
            }
            else
            {
                StartedInEditor = true;
                m_ownsEditSession = !(IsEditorInEditState);
                if (m_ownsEditSession)
                {
                    m_editor.StartEditing(m_workspaceEdit as IWorkspace);
                }
                if (m_ownsEditOperation)
                {
                    m_editor.StartOperation();
                }
            }
        }

        public void StopEditing(String operationName)
        {
            this.StopEditing(operationName, false);
        }

        public void StopEditing(String operationName, bool saveAllEditsNow)
        {
            if (!m_operationStarted)
            {
                throw new Exception("Can't stop not started operation");
            }
            // Checked before StopEditing, which ends any open edit operation.
            bool mustClosedEditOperation = this.MustCloseEditOperation;
            if (!StartedInEditor)
            {
                if (mustClosedEditOperation)
                {
                    m_workspaceEdit.StopEditOperation();
                }
                if (m_ownsEditSession)
                {
                    m_workspaceEdit.StopEditing(true);
                    // after saving the edit session, full undo/redo support is enabled, and not in the edit session the extent 
                    // of changes didn't include the edits that has just been saved. 
                    // ie. we won't be able to undo what has been saved.
                    m_workspaceEdit.EnableUndoRedo();
                    // Returns early: stopping the owned session already ended the operation and
                    // persisted the edits.
                    return;
                }

                // Saving edits in Edit Session is different than saving edits when edit session is not open
                // (such as in the FOGDragnDropProcessor) 
                if (mustClosedEditOperation)
                {
                    if (saveAllEditsNow)
                    {
                       // close "mining" of workspace edits (ie. the work that has been done so far in operations since the last StopOperation) 
                        m_workspaceEdit.StopEditing(true);
                        // start ediitng again, since the operations are bounded by the edit session in the FOG editing operations. 
                        // work that we have already done is saved.
                        m_workspaceEdit.StartEditing(true);
                    }
                }
            }
            else
            {
                if (mustClosedEditOperation)
                {
                    m_editor.StopOperation(operationName);
                }
                if (m_ownsEditSession)
                {
                    // If saving through the editor fails, the session is stopped without saving so
                    // it does not stay open.
                    try
                    {
                        this.StopEditingViaEditor(true);
                    }
                    catch
                    {
                        StopEditingViaEditor(false);
                        throw;
                    }
                }
                else if ( mustClosedEditOperation ) {
                    // We have some work done in an editing session that we don't own 
                    // and therefore can't close... 
					// Although the work is persistent, we can't see the changes in ID table editor and 
                    // in other running sessions of the ArcMap!!!
                    if ( saveAllEditsNow ) {
                        this.SaveEdits();
                    }
                }
            }
        }

        public void AbortEditing()
        {
            if (!m_operationStarted)
            {
                throw new Exception("Can't stop not started operation");
            }
            if (!StartedInEditor)
            {
                if ( this.MustCloseEditOperation ) {
                    m_workspaceEdit.AbortEditOperation();
                }
                if (m_ownsEditSession)
                {
                    m_workspaceEdit.StopEditing(false);
                }
            }
            else
            {
                if (MustCloseEditOperation)
                {
                    m_editor.AbortOperation();
                }
                if (m_ownsEditSession)
                {
                    this.StopEditingViaEditor(false);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Runs the editor's Save Edits command to save an open session this instance does not own.
        /// Any failure is ignored.
        /// </summary>
        private void SaveEdits()
        {
            try
            {
                ICommandItem aCommandItem = ApplicationContext.Current.GetCommandItem(SAVE_EDITS_COMMAND_PROG_ID, false, false, -1);
                if (aCommandItem != null)
                {
                    aCommandItem.Execute();
                }
            }
            catch
            { }
        }

        #region Private decision methods
        private bool MustStartOutsideEditor
        {
            get
            {
                // The workspace is edited directly when the editor cannot be used, is absent, is
                // editing a different workspace, or when the workspace is already being edited
                // outside the editor.
                return !m_canUseEditor || m_editor == null || !EditorHandlesWorkspaceEditing || IsAlreadyEditedOutsideEditor;
            }
        }

        private bool EditorHandlesWorkspaceEditing
        {
            get
            {
                // Use the editor to start editing only if the editor is not in edit state OR
                // it is in the edit state and currently editing the expected feature workspace

                return (!IsEditorInEditState || m_editor.EditWorkspace == m_workspaceEdit as IWorkspace);
            }
        }

        private bool IsEditorInEditState
        {
            get
            {
                return (m_editor.EditState != esriEditState.esriStateNotEditing);
            }
        }

        private bool MustCloseEditOperation
        {
            get
            {
                // An operation is closed only if this instance opened it or opened the session,
                // and only while one is actually open.
                return (m_ownsEditOperation || m_ownsEditSession)
                    && ((IWorkspaceEdit2)m_workspaceEdit).IsInEditOperation;
            }
        }

        private bool IsAlreadyEditedOutsideEditor
        {
            get
            {
                return !IsEditorInEditState && m_workspaceEdit.IsBeingEdited();
            }
        }

        /// <summary>
        /// Stops the editor only when it is editing this workspace, so a session on another
        /// workspace stays open.
        /// </summary>
        private void StopEditingViaEditor(Boolean saveChanges)
        {
            if ( IsEditorInEditState )
            {
                if ( m_editor.EditWorkspace == m_workspaceEdit as IWorkspace) {
                    m_editor.StopEditing(saveChanges);
                }
            }
        } 
        #endregion

    }
}
